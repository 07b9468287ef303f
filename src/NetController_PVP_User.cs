/*
 * Drives the client side of a PVP match across WAS, the matching server and the battle server.
 * Each reply handler subscribed in OnEnable sends the next request and arms a timeout with its own
 * failure code. The chain runs through duel request, matching connect, attach, match, register,
 * battle server connect, opponent info, join, loading, ready, start and end. Failures before the
 * battle server step call _CancelMatch, and later ones call _CancelBattle. A battle end that
 * arrives during loading is stored in NetworkRsvDataHolder and acted on when loading ends or the
 * ready step runs.
 */
using UnityEngine;
using Nettention.Proud;
using MafiaPacket;
using MafiaDebug;

public class NetController_PVP_User : NetControllerBase{
	protected bool _openPVPAI = false;

	#region Monobehaviour Rutine
	/// <summary>
	/// Every handler added here is removed in OnDisable. A disabled controller therefore receives
	/// no replies, and re-enabling it does not subscribe twice.
	/// </summary>
	void OnEnable()
	{
		// WAS 
		WASServerReceiver.RcvWASMatchReply += Res_WAS_Match_Reply;
		WASServerReceiver.RcvWASGetUserInfoDelegate += Res_WAS_GetUerInfo;
		// Matching Server 
		MatchingServerReceiver.RcvJoinServerComplete += Res_MS_Connect;
		MatchingServerReceiver.RcvAttachReply += Res_MS_Attach_Reply;
		MatchingServerReceiver.RcvMatchReply += Res_MS_Match;
		MatchingServerReceiver.RcvMatchRegister += Res_MS_Match_Register;
		MatchingServerReceiver.RcvCancelMatchReply += Res_Cancel_MS_Match;

		// Battle Server 
		Singleton.Singleton<BattleServerClient>.Instance.RcvJoinServerComplete += Res_BS_Connect;
		Singleton.Singleton<BattleServerClient>.Instance.S2CStub.StartLoading += Res_BS_Join_StartLoad;
		Singleton.Singleton<BattleServerClient>.Instance.S2CStub.BattleStart += Res_BS_BattleStart;
		Singleton.Singleton<BattleServerClient>.Instance.S2CStub.BattleEnd += Res_BS_BattleEnd;
		Singleton.Singleton<BattleServerClient>.Instance.S2CStub.FinishLoadingAllUser += Res_BS_Load_End;

		// Both duel events close the wait popup that the join, load end and ready steps open.
		RadioStation.OnDuelLoadEnd += _CloseWaitForOpponent;
		RadioStation.OnDuelStart += _CloseWaitForOpponent;
	}

	void OnDisable()
	{
		// WAS 
		WASServerReceiver.RcvWASMatchReply -= Res_WAS_Match_Reply;
		WASServerReceiver.RcvWASGetUserInfoDelegate -= Res_WAS_GetUerInfo;
		// Matching Server 
		MatchingServerReceiver.RcvJoinServerComplete -= Res_MS_Connect;
		MatchingServerReceiver.RcvAttachReply -= Res_MS_Attach_Reply;
		MatchingServerReceiver.RcvMatchReply -= Res_MS_Match;
		MatchingServerReceiver.RcvMatchRegister -= Res_MS_Match_Register;
		MatchingServerReceiver.RcvCancelMatchReply -= Res_Cancel_MS_Match;

		// Battle Server 
		Singleton.Singleton<BattleServerClient>.Instance.RcvJoinServerComplete -= Res_BS_Connect;
		Singleton.Singleton<BattleServerClient>.Instance.S2CStub.StartLoading -= Res_BS_Join_StartLoad;
		Singleton.Singleton<BattleServerClient>.Instance.S2CStub.BattleStart -= Res_BS_BattleStart;
		Singleton.Singleton<BattleServerClient>.Instance.S2CStub.BattleEnd -= Res_BS_BattleEnd;
		Singleton.Singleton<BattleServerClient>.Instance.S2CStub.FinishLoadingAllUser -= Res_BS_Load_End;

		RadioStation.OnDuelLoadEnd -= _CloseWaitForOpponent;
		RadioStation.OnDuelStart -= _CloseWaitForOpponent;
	}
	#endregion

	#region Game End
	/// <summary>
	/// Reports the end of the PVP match for the room in battleStartInfo. GameManager reads the
	/// result data and handles data errors. A network error shows an unstable-server popup whose OK
	/// returns to the lobby.
	/// </summary>
	public override void Req_Was_EndMatch ()
	{
		MafiaAnswer.LogBattleFlow("END PVP");
		MAFIA.Player _player = Singleton.Singleton<BattlePlayerManager>.Instance.GetUserPlayer();
		WAS_END_PVP _reqEndPvP = new WAS_END_PVP ();
		_reqEndPvP.reqData.room_id = Singleton.Singleton<BattleServerClient>.Instance.battleStartInfo.room_id;
		_reqEndPvP.resReadWasCustomDataFn += (LitJson.JsonReader _reader, string _str) =>
		{
			return Singleton.Singleton<GameManager>.Instance.WasCustomGameResultFn (_reader, _str);
		};
		_reqEndPvP.resWasDataErrorFn += ( MasterData.WASObject_Error _error ) =>
		{
			Singleton.Singleton<GameManager>.Instance.WasErrorGameResultFn ( _error );
		};
		// Assigned with = rather than +=, so it replaces any network error handler already on the
		// request.
		_reqEndPvP.resNetErrorFn = (WASPacketBase _packet)=>{
			PopupManager.InfoOK( Localization.Format("Info_Msg_UnstableServer",_packet.responseData), ()=>{
				Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.ExitGameToLobby(GAME_ZONE_TYPE.Lobby);
			});
		};
		_reqEndPvP.Send(false);
	}
	#endregion
	#region PVP Matching Functions
	// Request WAS PVP Match 
	public override void Req_WAS_Match()
	{
		// Asks for a duel and allows 25 seconds for the WAS match reply before cancelling with
		// WAS_MATCH_FAIL.
		Singleton.Singleton<CEO>.Instance.ReqDuel (false);
		_ResetTimeOutTimer (delegate {
			_CancelMatch (NetErrorType.WAS_MATCH_FAIL);
		}, 25f);
	}
	// Response WAS PVP Match 
	public void Res_WAS_Match_Reply()
	{
		// The connect callback is the failure path: it stops the timeout and cancels with
		// MS_CONNECT_FAIL. Success arrives through Res_MS_Connect, and no answer within 10 seconds
		// cancels with MS_CONNECT_TIMEOUT.
		Singleton.Singleton<MatchingServerClient>.Instance.Connect ( delegate(int _error){
			_CancelTimOutTimer();
			_CancelMatch(NetErrorType.MS_CONNECT_FAIL);
		});
		_ResetTimeOutTimer (delegate {
			_CancelMatch (NetErrorType.MS_CONNECT_TIMEOUT);
		}, 10f);
	}
	#endregion

	#region Matching Server
	// Response Matching Server Connect
	public virtual void Res_MS_Connect()
	{
		// find user with userdata.
		Singleton.Singleton<MatchingServerClient>.Instance.Req_Attach ();
		// Attach must be answered within 10 seconds. Res_MS_Attach_Reply stops the timer and moves
		// on to the match request.
		_ResetTimeOutTimer (delegate {
			_CancelMatch (NetErrorType.MS_ENTER_FAIL);
		}, 10f);
	}
	// Request match
	public bool Res_MS_Attach_Reply()
	{
		_CancelTimOutTimer ();
		Req_MS_Match ();
		return true;
	}
	// Request match
	public override void Req_MS_Match()
	{
		Singleton.Singleton<MatchingServerClient>.Instance.Req_Match ();
		_openPVPAI = false;
		// Registration must be answered within 10 seconds. Res_MS_Match_Register stops this timer
		// and arms no new one, so the wait for an actual match has no timeout here.
		_ResetTimeOutTimer (delegate {
			_CancelMatch (NetErrorType.MS_REGISTER_FAIL);
		}, 10f);
	}
	// Response Matching Server
	public override bool Res_MS_Match_Register( ulong sReq_Time, int average_time)
	{
		RadioStation.UpdateEstimatedMatchTime (average_time);
		_CancelTimOutTimer ();
		// The server's request time and the local start time let Req_BS_Join subtract the time
		// spent waiting in the match queue from its join limit.
		_matchReqTime = sReq_Time;
		_startJoinTime = Time.realtimeSinceStartup;
		return true;
	}
	// Response Matching Server
	public virtual bool Res_MS_Match( ulong user_id, ulong vs_user_id, string room_id, int type, string server_ip, int server_port, int code, ulong sMatch_Time )
	{
		// An AI match code skips the battle server route and leaves battleStartInfo untouched.
		if(code == NET_CONST.MATCH_SERVER_REQUEST_AI) {
			Req_AI_Match();
			return true;
		}

		RadioStation.MatchReply();
		Singleton.Singleton<BattleServerClient>.Instance.battleStartInfo.user_id = user_id;
		Singleton.Singleton<BattleServerClient>.Instance.battleStartInfo.vs_user_id = vs_user_id;
		Singleton.Singleton<BattleServerClient>.Instance.battleStartInfo.room_id = room_id;
		Singleton.Singleton<BattleServerClient>.Instance.m_server_ip = server_ip;
		// The port is cast to ushort, so only its low 16 bits are kept.
		Singleton.Singleton<BattleServerClient>.Instance.m_server_port = (ushort)server_port;
		Singleton.Singleton<BattleServerClient>.Instance.m_BattleType = (BattleType)type;
		// The matching server connection is closed before connecting to the battle server at the
		// address just stored.
		Singleton.Singleton<MatchingServerClient>.Instance.Disconnect ();
		_matchedTime = sMatch_Time;
		Req_BS_Connect ();
		return true;
	}

	protected virtual void Req_AI_Match() {
		RadioStation.BattleStepChange ( BattleStep.MatchServer_AI_MatchRequest );

		// Opens a PVP_AI battle and continues with the opponent info request on that battle's own
		// net controller rather than on this one.
		Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.OpenBattle (BattleType.PVP_AI);
		Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.GetNetController().Req_WAS_GetUerInfo();
	}
	#endregion
	#region PVP Battle Server 
	#region Join Server 
	// Request enter battle server
	public void Req_BS_Connect()
	{
		// Same shape as the matching server connect: the callback handles failure, and a 10 second
		// timer covers a missing Res_BS_Connect.
		Singleton.Singleton<BattleServerClient>.Instance.Connect ( delegate(int _error){
			_CancelTimOutTimer();
			_CancelBattle(NetErrorType.BS_CONNECT_FAIL);
		});
		_ResetTimeOutTimer (delegate {
			_CancelBattle (NetErrorType.BS_CONNECT_TIMEOUT);
		}, 10f);
	}

	public void Res_BS_Connect()
	{
		Req_WAS_GetUerInfo ();
	}
	#endregion

	#region Battle Server Join
	/// <summary>
	/// Loads the opponent's data by vs_user_id. Success stops the timer and calls
	/// WASServerReceiver.WASGetUserInfo; here Res_WAS_GetUerInfo is subscribed to
	/// RcvWASGetUserInfoDelegate. Data errors cancel with NONE. Network errors, or 25 seconds
	/// without an answer, cancel with WAS_LOAD_OPPONENT_FAIL.
	/// </summary>
	public override void Req_WAS_GetUerInfo()
	{
		RadioStation.BattleStepChange ( BattleStep.Was_GetUserInfo );

		WAS_GET_BATTLE_USER_INFO _reqOpponentInfo = new WAS_GET_BATTLE_USER_INFO ();
		_reqOpponentInfo.reqData.battle_account_idx = Singleton.Singleton<BattleServerClient>.Instance.battleStartInfo.vs_user_id;
		_reqOpponentInfo.resWasDataSuccessFn += (WASPacketBase _packet) => {
			_CancelTimOutTimer();
			RadioStation.EnemyDataLoaded();
			WASServerReceiver.WASGetUserInfo ();
		};
		_reqOpponentInfo.resWasDataErrorFn += ( MasterData.WASObject_Error _error ) =>
		{
			_CancelBattle(NetErrorType.NONE);
		};
		_reqOpponentInfo.resNetErrorFn = ( WASPacketBase _packet ) =>
		{
			_CancelBattle(NetErrorType.WAS_LOAD_OPPONENT_FAIL);
		};
		_reqOpponentInfo.Send (true);
		_ResetTimeOutTimer ( delegate {
			_CancelBattle (NetErrorType.WAS_LOAD_OPPONENT_FAIL);
		}, 25f );
	}

	public void Res_WAS_GetUerInfo()
	{
		RadioStation.BattleStepChange ( BattleStep.BattleServer_Join );

		Req_BS_Join();
	}
	// Request Join Battle
	public virtual void Req_BS_Join()
	{
		// case : loading was too long. timeout.
		if (25f < Time.realtimeSinceStartup - _startJoinTime - ( _matchedTime - _matchReqTime ) ) {
			// Reached when local time since registration, minus the server's match-minus-request
			// difference, exceeds 25. With 40 elapsed and a difference of 20, the result is 20 and
			// the join goes on. With 30 elapsed and a difference of 0, the result is 30 and the
			// battle is cancelled.
			_CancelBattle (NetErrorType.BS_JOIN_TIMEOUT);
			return;
		}

		// Sends the battle server join and reports the PVP start to WAS. It then shows the wait
		// popup that Res_BS_Join_StartLoad closes.
		BattleOptionInfo _battleOptionInfo = new BattleOptionInfo ();
		_battleOptionInfo.map_id = 0;
		_battleOptionInfo.game_mode = GameMode.PVP;
		Singleton.Singleton<BattleServerClient>.Instance.sendPacketHandler.SendJoin (_battleOptionInfo);
		{
			WAS_START_PVP _reqStartPvP = new WAS_START_PVP ();
			_reqStartPvP.reqData.ai_battle = Singleton.Singleton<MatchingServerClient>.Instance.ai_battle ? 2 : 1;
			_reqStartPvP.Send (true);
		}
		PopupManager.Open<WaitForOpponentPopup> (3f, null, null, true);
	}
	// Response start loading ( LoadingInfo, )
	public virtual bool Res_BS_Join_StartLoad( HostID remote, RmiContext rmiContext, int userPlayerID, ulong RoomHost_UserID, LoadingInfo loading_info, PlayerSpawnInfos spawninfo, WaveInfo waveinfo )
	{
		// save received value 
		Singleton.Singleton<NetworkRsvDataHolder>.Instance.battleUserPlayerId = userPlayerID;
		Singleton.Singleton<NetworkRsvDataHolder>.Instance.battleHostUserId = RoomHost_UserID;
		Singleton.Singleton<NetworkRsvDataHolder>.Instance.spawnInfos_New = spawninfo;
		Singleton.Singleton<NetworkRsvDataHolder>.Instance.waveInfos_New = waveinfo;

		// Notice Recved Loading Info.
		OwnerManager.loadingInfo = loading_info;
		// When useCustomMapId is set, NorveTorSkillTest's map id overrides the server's map. The
		// override is applied before _SetMapInfo and the other loading steps run.
		if(Singleton.Singleton<NorveTorSkillTest>.Instance.useCustomMapId) {
			OwnerManager.loadingInfo.battle_map_id = Singleton.Singleton<NorveTorSkillTest>.Instance.customMapId;
		} else {
			OwnerManager.loadingInfo.battle_map_id = loading_info.battle_map_id;
		}

		// NOTICE Recv
		_SetMapInfo();
		_PreparePlayers();
		_StartLoading();
		_StartLoadingPlayerInfo(spawninfo);

		// UI - close wait popup
		PopupManager.Close<WaitForOpponentPopup> ();
		return true;
	}
	// override end_loading for ui esthetic
	public override void Req_Load_End ()
	{
		// The 8 second wait popup appears only while no battle end has arrived; base handling runs
		// in either case.
		if (Singleton.Singleton<NetworkRsvDataHolder>.Instance.battleEndInfo == null) {
			PopupManager.Open<WaitForOpponentPopup> (8f, null, null, true);
		}
		base.Req_Load_End ();
	}
	#endregion

	#region Battle Server Start
	public override void Req_BS_Ready()
	{
		// A battle end received during loading skips the ready packet and ends the battle at once.
		if (Singleton.Singleton<NetworkRsvDataHolder>.Instance.battleEndInfo != null) {
			BattleEnd(Singleton.Singleton<NetworkRsvDataHolder>.Instance.battleEndInfo);
			return;
		}
		base.Req_BS_Ready();
		Singleton.Singleton<BattleServerClient>.Instance.sendPacketHandler.SendReady();
		PopupManager.Open<WaitForOpponentPopup>( 3f, null, null, true );
	}
	public bool Res_BS_BattleStart( HostID remote, RmiContext rmiContext,BattleStartInfo battle_start_info, BattleStartParam battle_start_param )
	{
		MafiaDebug.Debug.Log ("[Loading]", " Res_BS_Ready_Start Close");

		Singleton.Singleton<CEO>.Instance.BattleStart ();

		return true;
	}
	public bool Res_BS_BattleEnd( HostID remote, RmiContext rmiContext,BattleEndInfo battle_end_info )
	{
		// Stored first so that Req_Load_End and Req_BS_Ready can still act on it when the battle
		// is not yet in a state handled below.
		Singleton.Singleton<NetworkRsvDataHolder>.Instance.battleEndInfo = battle_end_info;

		MafiaDebug.Debug.Log ("[Loading]", " Res_BS_BattleEnd Close");
		_CloseWaitForOpponent();
		// game end
		if ( OwnerManager.battleState == MAFIA.BattleState.LoadEnd ) {
			// In LoadEnd only the duel load end event is raised; Req_BS_Ready picks up the stored
			// end info.
			RadioStation.DuelLoadEnd();
			return true;
		} else if ( OwnerManager.battleState == MAFIA.BattleState.ReadyToGo
			|| OwnerManager.battleState == MAFIA.BattleState.BattleStart )
		{
			// ReadyToGo and BattleStart end with the stored info, which is the battle_end_info
			// just assigned; Duel passes the argument directly.
			return BattleEnd( Singleton.Singleton<NetworkRsvDataHolder>.Instance.battleEndInfo );
		} else if ( OwnerManager.battleState == MAFIA.BattleState.Duel ) {
			return BattleEnd( battle_end_info );
		}
			
		// Any other state only keeps the stored info and reports success.
		return true;
	}
	#endregion
	#endregion


}
