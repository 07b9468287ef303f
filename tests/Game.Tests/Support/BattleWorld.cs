using System;
using System.Collections.Generic;
using MafiaPacket;
using Nettention.Proud;

namespace Game.Tests
{
	/// <summary>
	/// A clean game for a battle test: the web API, the matching and the battle server at this
	/// machine (the WAS match-server lookup points at Match), the popup layer, a signed-in player
	/// (account 7, fame 1200, level 12), and a record of the popups asked for and the battle events raised.
	/// </summary>
	public sealed class BattleWorld : IDisposable
	{
		public const ulong Me = 7;
		public const ulong Rival = 8;

		public readonly WasServer Was;
		public readonly BattleMatchServer Match;
		public readonly BattleGameServer Battle;
		readonly Popups screen;
		/// <summary>RadioStation events raised: MatchReply, MatchCanceled, BattleCanceled, DuelStart, DuelEnd.</summary>
		public readonly List<string> Events = new List<string>();

		public BattleWorld()
		{
			Game.Reset();
			Match = new BattleMatchServer();
			Battle = new BattleGameServer();
			Was = new WasServer();
			Was.Reply(WASPacket.WASAPI.GET_MATCH_SERVER_INFO, "{" + Match.WasAddress + "}");

			LocalUserData.Instance.account_idx = Me;
			LocalUserData.Instance.user_level = 12;
			LocalUserData.Instance.league = new MasterData.WASObjectLeague { user_fame = 1200 };
			screen = new Popups();
			RadioStation.OnMatchReply += () => Events.Add("MatchReply");
			RadioStation.OnMatchCanceled += () => Events.Add("MatchCanceled");
			RadioStation.OnBattleCanceled += () => Events.Add("BattleCanceled");
			RadioStation.OnDuelStart += () => Events.Add("DuelStart");
			RadioStation.OnDuelEnd += data => Events.Add("DuelEnd");
			// Made before the first frame, as the Bootstrap scene holds them.
			UnityEngine.MonoBehaviour[] managers = { BattleServerClient.Instance, MatchingServerClient.Instance, GameManager.Instance, CEO.Instance };
			Game.Frames(1);
		}

		/// <summary>Popups asked to open ("Id" or "Id: text" for an InfoPopup) and notices shown.</summary>
		public List<string> Popups
		{
			get { return screen.Requested.ConvertAll(Describe); }
		}

		public List<object> PopupData
		{
			get { return screen.Requested.ConvertAll(d => d.data); }
		}

		static string Describe(PopupData d)
		{
			InfoPopupData info = d.data as InfoPopupData;
			if (info != null)
				return d.id + ": " + info.infoText;
			if (d.data is string)
				return d.id + ": " + d.data;
			return d.id;
		}

		public BattleSceneManagerHolder Holder
		{
			get { return GameManager.Instance.battleSceneManagerHolder; }
		}

		/// <summary>Opens a battle and asks for a match, as the lobby screens do.</summary>
		public NetControllerBase Start(BattleType type, object info = null)
		{
			Holder.OpenBattle(type, info);
			NetControllerBase controller = Holder.GameSceneNetCtrl;
			controller.Req_WAS_Match();
			return controller;
		}

		/// <summary>The matching server lets the client in and takes its match request.</summary>
		public void EnterAndRegister(string request = "MatchRequest")
		{
			Match.WaitFor("EnterMatchServer");
			Match.Send.Res_EnterMatchServer(Match.Client, RmiContext.ReliableSend);
			Match.WaitFor(request);
			Match.Send.Res_MatchRequest(Match.Client, RmiContext.ReliableSend, 1000UL, 5);
			Game.Frames(1);
		}

		/// <summary>A ranked PVP match made and joined on the battle server, in room-1 against Rival.</summary>
		public void MatchToBattle()
		{
			Start(BattleType.PVP_User);
			EnterAndRegister();
			Match.Match(Battle, Me, Rival, "room-1", BattleType.PVP_User);
			Battle.WaitFor("Join");
		}

		/// <summary>The server clock runs seconds ahead, then a second of frames passes, so
		/// every network timer armed for less than that has expired.</summary>
		public void PassServerTime(double seconds)
		{
			CEO.Instance.serverToLocalTimeGap -= TimeSpan.FromSeconds(seconds);
			Game.Frames(40);
		}

		public LitJson.JsonData LastRequest(WASPacket.WASAPI api)
		{
			List<LitJson.JsonData> requests = Was.RequestsOf(api);
			return requests.Count == 0 ? null : requests[requests.Count - 1];
		}

		/// <summary>Steps frames until the game has sent a request to api.</summary>
		public LitJson.JsonData WaitForRequest(WASPacket.WASAPI api)
		{
			Game.RunUntil(() => Was.RequestsOf(api).Count > 0);
			return LastRequest(api);
		}

		/// <summary>The battle goes first, while the server clients its controllers unhook from still run.</summary>
		public void Dispose()
		{
			if (GameManager.Instance.battleSceneManagerHolder != null)
				GameManager.Instance.battleSceneManagerHolder.CloseBattle();
			screen.Dispose();
			Was.Dispose();
		}
	}
}
