/*
 * Runs the network side of a PVE battle by chaining request methods to the handlers that server
 * events call back. Req_WAS_Match opens the battle-server connection at once, and its
 * join-complete event sends the PVE join. The server's StartLoading, BattleStart and PVEEnd
 * messages then fill shared singletons, run loading, start the battle and end it. A
 * matching-server chain (connect, attach, match) is also wired and hands a completed match to the
 * battle server.
 */
using UnityEngine;
using MasterData;
using Singleton;
using LitJson;

public class NetController_PVE_Test : NetController_PVE_Base
{
	#region MonoBehaviour Methods

	/// <summary>
	/// Each handler added here is removed in OnDisable with the same event and method; keep both
	/// lists mirrored, or a disabled controller keeps receiving server callbacks.
	/// </summary>
	private void OnEnable()
	{
		WASServerReceiver.RcvWASMatchReply			+= Res_WAS_Match_Reply;
		WASServerReceiver.RcvWASGetAIBotInfo			+= Res_WAS_GetUerInfo;
		MatchingServerReceiver.RcvJoinServerComplete	+= Res_MS_Connect;
		MatchingServerReceiver.RcvAttachReply			+= Res_MS_Attach_Reply;
		MatchingServerReceiver.RcvMatchReply			+= Res_MS_Match;
		MatchingServerReceiver.RcvCancelMatchReply	+= Res_Cancel_MS_Match;

		Singleton<BattleServerClient>.Instance.RcvJoinServerComplete += Res_BS_Connect;
		Singleton<BattleServerClient>.Instance.S2CStub.StartLoading   += Res_BS_StartLoad;
		Singleton<BattleServerClient>.Instance.S2CStub.BattleStart	  += Res_BS_BattleStart;
		Singleton<BattleServerClient>.Instance.S2CStub.PVEEnd		  += Res_BS_PVEEnd;
	}

	private void OnDisable()
	{
		WASServerReceiver.RcvWASMatchReply			-= Res_WAS_Match_Reply;
		WASServerReceiver.RcvWASGetAIBotInfo			-= Res_WAS_GetUerInfo;
		MatchingServerReceiver.RcvJoinServerComplete	-= Res_MS_Connect;
		MatchingServerReceiver.RcvAttachReply			-= Res_MS_Attach_Reply;
		MatchingServerReceiver.RcvMatchReply			-= Res_MS_Match;
		MatchingServerReceiver.RcvCancelMatchReply	-= Res_Cancel_MS_Match;

		Singleton<BattleServerClient>.Instance.RcvJoinServerComplete -= Res_BS_Connect;
		Singleton<BattleServerClient>.Instance.S2CStub.StartLoading   -= Res_BS_StartLoad;
		Singleton<BattleServerClient>.Instance.S2CStub.BattleStart	  -= Res_BS_BattleStart;
		Singleton<BattleServerClient>.Instance.S2CStub.PVEEnd		  -= Res_BS_PVEEnd;
	}
	#endregion

	#region WAS Methods

	/// <summary>
	/// Skips WAS matchmaking and the matching server entirely; Res_BS_Connect carries the flow on
	/// to the PVE join.
	/// </summary>
	public override void Req_WAS_Match()
	{
		Req_BS_Connect();
	}
	/// <summary>
	/// Reports the match end to WAS, keyed by the room id held in battleStartInfo. The
	/// network-error callback is assigned with =, replacing any earlier one, and its popup returns
	/// to the lobby.
	/// </summary>
	public override void Req_Was_EndMatch()
	{
		MafiaAnswer.LogBattleFlow("END PVP");

		MAFIA.Player player = Singleton<BattlePlayerManager>.Instance.GetUserPlayer();

		WAS_END_PVP_AI req 	= new WAS_END_PVP_AI();
		req.reqData.ai_room_id = Singleton<BattleServerClient>.Instance.battleStartInfo.room_id;

		req.resReadWasCustomDataFn	+= (JsonReader _reader, string _str) => { return GameManager.Instance.WasCustomGameResultFn(_reader, _str); };
		req.resWasDataErrorFn		+= (_error) => { GameManager.Instance.WasErrorGameResultFn(_error); };
		req.resNetErrorFn			= (WASPacketBase _packet) => { PopupManager.InfoOK(Localization.Format("Info_Msg_UnstableServer", _packet.responseData), () => { GameManager.Instance.battleSceneManagerHolder.GetManager.ExitGameToLobby(GAME_ZONE_TYPE.Lobby); }); };

		req.Send(true);
	}
	public void Res_WAS_Match_Reply()
	{
		Req_MS_Connect();
	}
	#endregion

	#region MatchingServer Methods

	public void Req_MS_Connect()
	{
		Singleton<MatchingServerClient>.Instance.Connect(null);
	}
	public void Res_MS_Connect()
	{
		Req_MS_Attach();
	}
	public void Req_MS_Attach()
	{
		Singleton<MatchingServerClient>.Instance.Req_Attach();
	}
	public bool Res_MS_Attach_Reply()
	{
		Req_MS_Match();
		return true;
	}

	public override void Req_MS_Match()
	{
		Singleton<MatchingServerClient>.Instance.Req_Match(4);
	}
	/// <summary>
	/// Any code other than MATCH_SERVER_MATCH_COMPLETE sends a fresh match request, so searching
	/// repeats without a limit until a match completes.
	/// </summary>
	public bool Res_MS_Match(ulong user_id, ulong vs_user_id, string room_id, int type, string server_ip, int server_port, int code, ulong sMatch_Time)
	{
		if (code != NET_CONST.MATCH_SERVER_MATCH_COMPLETE)
		{
			Req_MS_Match();
			return true;
		}

		RadioStation.MatchReply();

		// Opponent, room and battle-server address must be stored before Req_BS_Connect uses them.
		// The ushort cast keeps only the low 16 bits, so a port of 70000 would become 4464.
		Singleton<BattleServerClient>.Instance.battleStartInfo.user_id    = user_id;
		Singleton<BattleServerClient>.Instance.battleStartInfo.vs_user_id = vs_user_id;
		Singleton<BattleServerClient>.Instance.battleStartInfo.room_id    = room_id;
		Singleton<BattleServerClient>.Instance.m_server_ip	= server_ip;
		Singleton<BattleServerClient>.Instance.m_server_port	= (ushort)server_port;
		Singleton<BattleServerClient>.Instance.m_BattleType		= (MafiaPacket.BattleType)type;

		Singleton<MatchingServerClient>.Instance.Disconnect();
		Req_BS_Connect();
		return true;
	}
	#endregion

	#region BattleServer Methods
	public void Req_BS_Connect()
	{
		Singleton<BattleServerClient>.Instance.Connect(null);
	}
	/// <summary>
	/// Sending the join from this event ensures it never goes out before the connection exists.
	/// </summary>
	public void Res_BS_Connect()
	{
		Req_BS_PVEJoin();
	}
	public override void Req_WAS_GetUerInfo()
	{
		RadioStation.BattleStepChange(BattleStep.Was_GetUserInfo);

		WAS_GET_AI_BOT_INFO req = new WAS_GET_AI_BOT_INFO();
		req.resWasDataSuccessFn += (_packet) => { RadioStation.EnemyDataLoaded(); WASServerReceiver.WASGetAIBotInfo(); };
		req.resWasDataErrorFn   += (_error) => { Singleton<CEO>.Instance.ShutDown(); };

		req.Send(true);
	}

	/// <summary>
	/// Unity's Invoke finds _Join by name after 3 seconds, so renaming _Join breaks it without a
	/// compile error. The opponent id is copied immediately, before that delay ends.
	/// </summary>
	public void Res_WAS_GetUerInfo()
	{
		Invoke("_Join", 3);
		Singleton<BattleServerClient>.Instance.battleStartInfo.vs_user_id = Singleton<EnemyUserData>.Instance.account_idx;
	}

	private void _Join()
	{
		RadioStation.BattleStepChange(BattleStep.BattleServer_Join);

		Req_BS_PVEJoin();
	}

	public void Req_BS_PVEJoin()
	{
		Singleton<BattleServerClient>.Instance.sendPacketHandler.SendPVEJoin();
	}
	/// <summary>
	/// Player ids, spawn and wave data and loading info are stored first because _SetMapInfo,
	/// _PreparePlayers and _StartLoading run right after and depend on them.
	/// </summary>
	public bool Res_BS_StartLoad(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int userPlayerID, ulong RoomHost_UserID, MafiaPacket.LoadingInfo loading_info, MafiaPacket.PlayerSpawnInfos spawninfo, MafiaPacket.WaveInfo waveinfo)
	{
		Singleton<NetworkRsvDataHolder>.Instance.battleUserPlayerId		= userPlayerID;
		Singleton<NetworkRsvDataHolder>.Instance.battleHostUserId		= RoomHost_UserID;
		
		Singleton<NetworkRsvDataHolder>.Instance.spawnInfos_New			= spawninfo;
		Singleton<NetworkRsvDataHolder>.Instance.waveInfos_New			= waveinfo;

		OwnerManager.loadingInfo = loading_info;

		_SetMapInfo();
		_PreparePlayers();
		_StartLoading();
		return true;
	}
	/// <summary>
	/// The base work runs before the PVE ready packet tells the server this client finished
	/// loading.
	/// </summary>
	public override void Req_BS_Ready()
	{
		base.Req_BS_Ready();
		Singleton<BattleServerClient>.Instance.sendPacketHandler.SendPVEReady();
	}
	/// <summary>
	/// Start parameters go to OwnerManager before CEO starts the battle; battle_start_info is not
	/// read.
	/// </summary>
	public bool Res_BS_BattleStart(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, MafiaPacket.BattleStartInfo battle_start_info, MafiaPacket.BattleStartParam battle_start_param)
	{
		OwnerManager.battle_start_param = battle_start_param;
		Singleton<CEO>.Instance.BattleStart();
		return true;
	}
	public bool Res_BS_PVEEnd(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, MafiaPacket.BattleEndInfo battle_end_info)
	{
		return BattleEnd(battle_end_info);
	}
	#endregion
}
