using System;
using System.Collections.Generic;
using MafiaPacket;
using Nettention.Proud;

namespace Game.Tests
{
	/// <summary>The matching server: CL2MM in, MM2CL out.</summary>
	public sealed class BattleMatchServer : ProudServer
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
	public sealed class BattleGameServer : ProudServer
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
}
