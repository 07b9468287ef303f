using System;
using System.Collections.Generic;
using MafiaPacket;
using Nettention.Proud;

namespace Game.Tests
{
	/// <summary>
	/// The game's ProudNet servers for a battle test, each a StandInServer at its own port of
	/// 127.0.0.1 (the address a test gives the game through a WAS reply). The server-side stub of
	/// the generated protocol decodes what the client sends into Calls ("Name arg arg ..."); Send is
	/// the server-side proxy that answers the client.
	/// </summary>
	public abstract class BattleServerBase
	{
		static int s_nextPort = 47100;

		public const string Ip = "127.0.0.1";
		public readonly int Port = ++s_nextPort;
		public readonly StandInServer Server;
		public readonly List<string> Calls = new List<string>();

		protected BattleServerBase()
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
			Calls.Add(string.Join(" ", Array.ConvertAll(call, c => Convert.ToString(c, System.Globalization.CultureInfo.InvariantCulture))));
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

		/// <summary>Steps frames until the condition holds, decoding what arrives meanwhile.</summary>
		public void RunUntil(Func<bool> condition, int maxFrames = 900)
		{
			Game.RunUntil(() => { Server.FrameMove(); return condition(); }, maxFrames);
		}
	}

	/// <summary>The matching server: CL2MM in, MM2CL out.</summary>
	public sealed class BattleMatchServer : BattleServerBase
	{
		public readonly CL2MM.Stub Stub = new CL2MM.Stub();
		public readonly MM2CL.Proxy Send = new MM2CL.Proxy();

		public BattleMatchServer()
		{
			Stub.EnterMatchServer = (r, c, user, fame, streak) => Record("EnterMatchServer", user, fame, streak);
			Stub.MatchRequest = (r, c, user, fame, type, lv) => Record("MatchRequest", user, fame, type, lv);
			Stub.CancelMatchRequest = (r, c, user) => Record("CancelMatchRequest", user);
			Stub.FriendlMatchRequest = (r, c, match, user, fame, type) => Record("FriendlMatchRequest", match, user, fame, type);
			Stub.FriendMatchOk = (r, c, match, user, fame, type) => Record("FriendMatchOk", match, user, fame, type);
			Server.AttachStub(Stub);
			Server.AttachProxy(Send);
		}

		/// <summary>The keys of a WAS reply that point the game's matching client here.</summary>
		public string WasAddress
		{
			get { return "\"ip\":\"" + Ip + "\",\"port\":" + Port; }
		}

		/// <summary>Tells the client its match is made: room roomId on the battle server battle.</summary>
		public void Match(BattleGameServer battle, ulong user, ulong vsUser, string roomId, BattleType type, int code = 200, ulong matchTime = 1000UL)
		{
			Send.MatchReply(Client, RmiContext.ReliableSend, user, vsUser, roomId, (int)type, Ip, battle.Port, code, matchTime);
		}
	}

	/// <summary>The battle server: C2BT in, BT2C out.</summary>
	public sealed class BattleGameServer : BattleServerBase
	{
		public readonly C2BT.Stub Stub = new C2BT.Stub();
		public readonly BT2C.Proxy Send = new BT2C.Proxy();

		public BattleGameServer()
		{
			Stub.Join = (r, c, start, option) => Record("Join", start.room_id, start.user_id, start.vs_user_id, option.game_mode, option.map_id);
			Stub.Ready = (r, c, start) => Record("Ready", start.room_id);
			Stub.Exit = (r, c) => Record("Exit");
			Server.AttachStub(Stub);
			Server.AttachProxy(Send);
		}
	}

	/// <summary>The chat (family) server, for the friendly battles that are set up through it: C2S in, S2C out.</summary>
	public sealed class BattleChatServer : BattleServerBase
	{
		public readonly C2S.Stub Stub = new C2S.Stub();
		public readonly S2C.Proxy Send = new S2C.Proxy();

		public BattleChatServer()
		{
			Stub.C2SDupli_Login = (r, c, user) => Record("Dupli_Login", user);
			Stub.C2SWasUpdateDone = (r, c, family, info) => Record("WasUpdateDone", family, info);
			Stub.C2SSuccInsertFriendMatch = (r, c, match) => Record("SuccInsertFriendMatch", match);
			Stub.C2SResponse_FriendlyBattle = (r, c, from, reason, match) => Record("Response_FriendlyBattle", from, reason, match);
			Server.AttachStub(Stub);
			Server.AttachProxy(Send);
		}

		/// <summary>Connects the game's chat client here, as the family server lookup does.</summary>
		public void ConnectGame()
		{
			ChatServerClient.Instance.server_ip = Ip;
			ChatServerClient.Instance.server_port = (ushort)Port;
			UnityEngine.Engine.Step();
			ChatServerClient.Instance.Connect();
			WaitFor("Dupli_Login");
		}
	}
}
