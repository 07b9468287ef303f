using System;
using System.Collections.Generic;
using Nettention.Proud;
using Singleton;

namespace Game.Tests
{
	/// <summary>
	/// One of the game's ProudNet servers for a test, a StandInServer at its own port of 127.0.0.1
	/// (the address a test gives the game). The server-side stub of the generated protocol decodes
	/// what the client sends into Calls ("Name arg arg ..."); the server-side proxy answers the client.
	/// </summary>
	public abstract class ProudServer
	{
		static int s_nextPort = 47100;

		public const string Ip = "127.0.0.1";
		public readonly int Port = ++s_nextPort;
		public readonly StandInServer Server;
		public readonly List<string> Calls = new List<string>();

		protected ProudServer()
		{
			Server = StandInServer.At(Ip, Port);
		}

		/// <summary>The newest client joined to this server.</summary>
		public HostID Client
		{
			get { HostID[] clients = Server.Clients; return clients[clients.Length - 1]; }
		}

		public bool Joined
		{
			get { return Server.Clients.Length > 0; }
		}

		protected bool Record(params object[] call)
		{
			Calls.Add(string.Join(" ", Array.ConvertAll(call, c => c is bool ? c.ToString().ToLowerInvariant() : Convert.ToString(c, System.Globalization.CultureInfo.InvariantCulture))));
			return true;
		}

		/// <summary>The calls received so far whose name is name.</summary>
		public List<string> CallsOf(string name)
		{
			return Calls.FindAll(c => c == name || c.StartsWith(name + " "));
		}

		/// <summary>Steps frames until a call named name has arrived.</summary>
		public string WaitFor(string name, int maxFrames = 900)
		{
			Game.RunUntil(() => { Server.FrameMove(); return CallsOf(name).Count > 0; }, maxFrames);
			return CallsOf(name)[0];
		}

		/// <summary>Steps frames until exactly this call has arrived.</summary>
		public void RunUntilCall(string call)
		{
			RunUntil(() => Calls.Contains(call));
		}

		/// <summary>Steps frames until the condition holds, decoding what arrives meanwhile.</summary>
		public void RunUntil(Func<bool> condition, int maxFrames = 900)
		{
			Game.RunUntil(() => { Server.FrameMove(); return condition(); }, maxFrames);
		}
	}

	/// <summary>
	/// The chat (family) server: C2S in, S2C out. The game's chat client points here; ConnectGame
	/// connects it, Join starts the family chat as the game does after login.
	/// </summary>
	public sealed class ChatServer : ProudServer
	{
		public readonly C2S.Stub Stub = new C2S.Stub();
		public readonly S2C.Proxy Send = new S2C.Proxy();

		public ChatServer()
		{
			Stub.C2SDupli_Login = (r, c, user) => Record("Dupli_Login", user);
			Stub.C2SEnterCh = (r, c, platform, country, ch, user, name) => Record("EnterCh", ch, user, name);
			Stub.C2SMakeGuild = (r, c, guild, guildName, user, name) => Record("MakeGuild", guild, guildName, user);
			Stub.C2SEnterGuild_Channel = (r, c, guild, user, name, isNew) => Record("EnterGuild_Channel", guild, user, isNew);
			Stub.C2SUpdate_GuildInfo = (r, c, guild) => Record("Update_GuildInfo", guild);
			Stub.C2SOut_of_Guild_Channel = (r, c, guild, user, name) => Record("Out_of_Guild_Channel", guild, user);
			Stub.C2SWasUpdateDone = (r, c, guild, info) => Record("WasUpdateDone", guild, info);
			Stub.C2SKickUser = (r, c, guild, user) => Record("KickUser", guild, user);
			Stub.C2SDonatedWASUpdateDone = (r, c, guild, info, to, gun, count, from) => Record("DonatedWASUpdateDone", guild, info, to, gun, count, from);
			Stub.C2SSuccInsertFriendMatch = (r, c, match) => Record("SuccInsertFriendMatch", match);
			Stub.C2SResponse_FriendlyBattle = (r, c, from, reason, match) => Record("Response_FriendlyBattle", from, reason, match);
			Server.AttachStub(Stub);
			Server.AttachProxy(Send);
			Singleton<ChatServerClient>.Instance.server_ip = Ip;
			Singleton<ChatServerClient>.Instance.server_port = (ushort)Port;
			Singleton<PlatformManager>.Instance.nativeManager = Singleton<NativeManager>.Instance;
		}

		/// <summary>Connects the game's chat client here, as the family server lookup does.</summary>
		public void ConnectGame()
		{
			UnityEngine.Engine.Step();
			ChatServerClient.Instance.Connect();
			WaitFor("Dupli_Login");
		}

		/// <summary>Starts the family chat as the game does after login and answers its handshake up to the family channel.</summary>
		public void Join()
		{
			Game.Frames(1);
			Singleton<MAFIA.Chat.ChatManager>.Instance.Init();
			ulong user = LocalUserData.Instance.account_idx;
			RunUntilCall("Dupli_Login " + user);
			Send.S2CReFail(Client, RmiContext.ReliableSend, 0);
			WaitFor("EnterCh");
			Send.S2CReEnterCh(Client, RmiContext.ReliableSend, user, 3);
			if (LocalUserData.Instance.family == null)
			{
				Game.Frames(2);
				return;
			}
			RunUntilCall("EnterGuild_Channel " + LocalUserData.Instance.family.family_idx + " " + user + " false");
		}
	}
}
