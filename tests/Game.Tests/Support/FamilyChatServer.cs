using System;
using System.Collections.Generic;
using Nettention.Proud;
using Singleton;

namespace Game.Tests
{
	/// <summary>
	/// The family chat server of a test: a stand-in server at a fresh address on this machine that
	/// ChatServerClient points at. Calls lists the C2S calls it received, as "Name arg1 arg2 ...";
	/// the test answers through ToClient, the S2C proxy attached to it.
	/// </summary>
	public sealed class FamilyChatServer
	{
		static int s_port = 17100;

		public readonly StandInServer Server;
		public readonly S2C.Proxy ToClient = new S2C.Proxy();
		public readonly List<string> Calls = new List<string>();

		public FamilyChatServer()
		{
			int port = ++s_port;
			Server = StandInServer.At("127.0.0.1", port);
			Server.AttachProxy(ToClient);
			C2S.Stub stub = new C2S.Stub();
			stub.C2SDupli_Login = (r, c, user) => Take("Dupli_Login", user);
			stub.C2SEnterCh = (r, c, platform, country, ch, user, name) => Take("EnterCh", ch, user, name);
			stub.C2SMakeGuild = (r, c, guild, guildName, user, name) => Take("MakeGuild", guild, guildName, user);
			stub.C2SEnterGuild_Channel = (r, c, guild, user, name, isNew) => Take("EnterGuild_Channel", guild, user, isNew);
			stub.C2SUpdate_GuildInfo = (r, c, guild) => Take("Update_GuildInfo", guild);
			stub.C2SOut_of_Guild_Channel = (r, c, guild, user, name) => Take("Out_of_Guild_Channel", guild, user);
			stub.C2SWasUpdateDone = (r, c, guild, info) => Take("WasUpdateDone", guild, info);
			stub.C2SKickUser = (r, c, guild, user) => Take("KickUser", guild, user);
			stub.C2SDonatedWASUpdateDone = (r, c, guild, info, to, gun, count, from) => Take("DonatedWASUpdateDone", guild, info, to, gun, count, from);
			Server.AttachStub(stub);
			Singleton<ChatServerClient>.Instance.server_ip = "127.0.0.1";
			Singleton<ChatServerClient>.Instance.server_port = (ushort)port;
			Singleton<PlatformManager>.Instance.nativeManager = Singleton<NativeManager>.Instance;
		}

		bool Take(string name, params object[] args)
		{
			Calls.Add(name + " " + string.Join(" ", Array.ConvertAll(args, a => a is bool ? a.ToString().ToLowerInvariant() : Convert.ToString(a))));
			return true;
		}

		public HostID Client
		{
			get { return Server.Clients[Server.Clients.Length - 1]; }
		}

		/// <summary>Steps frames, the server taking what the client sent, until it has received the call.</summary>
		public void RunUntilCall(string call)
		{
			Game.RunUntil(() =>
			{
				Server.FrameMove();
				return Calls.Contains(call);
			});
		}

		/// <summary>Starts the family chat as the game does after login and answers its handshake up to the family channel.</summary>
		public void Join()
		{
			Game.Frames(1);
			Singleton<MAFIA.Chat.ChatManager>.Instance.Init();
			ulong user = LocalUserData.Instance.account_idx;
			RunUntilCall("Dupli_Login " + user);
			ToClient.S2CReFail(Client, RmiContext.ReliableSend, 0);
			Game.RunUntil(() => { Server.FrameMove(); return Calls.Exists(c => c.StartsWith("EnterCh ")); });
			ToClient.S2CReEnterCh(Client, RmiContext.ReliableSend, user, 3);
			if (LocalUserData.Instance.family == null)
			{
				Game.Frames(2);
				return;
			}
			RunUntilCall("EnterGuild_Channel " + LocalUserData.Instance.family.family_idx + " " + user + " false");
		}
	}
}
