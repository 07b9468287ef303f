/*
 * Runs the network side of a PVP match against an AI opponent. Req_WAS_Match asks CEO for a duel,
 * and the WAS match reply starts the matching-server chain of connect, attach and match. A
 * completed match stores room and server data, closes the matching connection and opens the
 * battle-server one. That connection triggers a WAS request for AI bot data. After a three-second
 * delay, the client sends an AI join for GameMode.PVP_AI and notifies WAS that the match started.
 * Server messages then drive loading, start and end, with handlers attached only while the
 * component is enabled.
 */
using UnityEngine;
using MasterData;
using Singleton;
using LitJson;

public class NetController_PVP_AI_Test : NetControllerBase
{
	#region MonoBehaviour Methods

	/// <summary>
	/// Every += here has a matching -= in OnDisable; adding an event to one method without the
	/// other leaves a handler firing on a disabled controller or never firing at all.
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
		Singleton<BattleServerClient>.Instance.S2CStub.BattleEnd	  += Res_BS_BattleEnd;
		Singleton<BattleServerClient>.Instance.S2CStub.FinishLoadingAllUser += Res_BS_Load_End;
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
		Singleton<BattleServerClient>.Instance.S2CStub.BattleEnd	  -= Res_BS_BattleEnd;
		Singleton<BattleServerClient>.Instance.S2CStub.FinishLoadingAllUser -= Res_BS_Load_End;
	}
	#endregion

	#region WAS Methods

	public override void Req_WAS_Match()
	{
		Singleton<CEO>.Instance.ReqDuel(false);
	}
	/// <summary>
	/// Sends the end-of-match request to WAS using the room id that Res_MS_Match stored in
	/// battleStartInfo.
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
	/// An incomplete result code immediately requests another match, repeating until
	/// MATCH_SERVER_MATCH_COMPLETE arrives.
	/// </summary>
	public bool Res_MS_Match(ulong user_id, ulong vs_user_id, string room_id, int type, string server_ip, int server_port, int code, ulong sMatch_Time)
	{
		if (code != NET_CONST.MATCH_SERVER_MATCH_COMPLETE)
		{
			Req_MS_Match();
			return true;
		}

		RadioStation.MatchReply();

		// These values must be set before Req_BS_Connect, which connects to m_server_ip and
		// m_server_port. The cast to ushort truncates ports above 65535.
		Singleton<BattleServerClient>.Instance.battleStartInfo.user_id    = user_id;
		Singleton<BattleServerClient>.Instance.battleStartInfo.vs_user_id = vs_user_id;
		Singleton<BattleServerClient>.Instance.battleStartInfo.room_id    = room_id;
		Singleton<BattleServerClient>.Instance.m_server_ip	= server_ip;
		Singleton<BattleServerClient>.Instance.m_server_port	= (ushort)server_port;
		Singleton<BattleServerClient>.Instance.m_BattleType		= (MafiaPacket.BattleType)type;

		// The matching connection is closed before the battle connection opens, so only one server
		// link drives the flow from here.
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
	/// The battle connection does not join straight away; the AI bot data is fetched from WAS
	/// first.
	/// </summary>
	public void Res_BS_Connect()
	{
		Req_WAS_GetUerInfo();

	}
	/// <summary>
	/// On success it signals EnemyDataLoaded and calls WASServerReceiver.WASGetAIBotInfo; a data
	/// error shuts CEO down.
	/// </summary>
	public override void Req_WAS_GetUerInfo()
	{
		RadioStation.BattleStepChange(BattleStep.Was_GetUserInfo);

		WAS_GET_AI_BOT_INFO req = new WAS_GET_AI_BOT_INFO();
		req.resWasDataSuccessFn += (_packet) => { RadioStation.EnemyDataLoaded(); WASServerReceiver.WASGetAIBotInfo(); };
		req.resWasDataErrorFn   += (_error) => { Singleton<CEO>.Instance.ShutDown(); };
		// Assigned with =, so it replaces any earlier network-error callback; the popup's OK
		// restarts the game.
		req.resNetErrorFn		= (_packet) => {
			PopupManager.InfoOK(Localization.Format("Info_Msg_UnstableServer", _packet.responseData), () => {
				Singleton<CEO>.Instance.RestartGame();
			});
		};

		req.Send(true);
	}

	/// <summary>
	/// Unity's Invoke calls _Join by its string name after 3 seconds, so a rename fails silently.
	/// The opponent id from EnemyUserData is written at once, before the join runs.
	/// </summary>
	public void Res_WAS_GetUerInfo()
	{
		Invoke("_Join", 3);
		Singleton<BattleServerClient>.Instance.battleStartInfo.vs_user_id = Singleton<EnemyUserData>.Instance.account_idx;
	}

	private void _Join()
	{
		RadioStation.BattleStepChange(BattleStep.BattleServer_Join);

		Req_BS_AIJoin();
	}

	/// <summary>
	/// The battle-server AI join and the WAS start-match request are sent back to back, with no
	/// wait between them.
	/// </summary>
	public void Req_BS_AIJoin()
	{
		Singleton<BattleServerClient>.Instance.sendPacketHandler.SendAIJoin(MafiaPacket.GameMode.PVP_AI);

		WAS_START_PVP req = new WAS_START_PVP();
		req.reqData.ai_battle = 2;
		req.Send(true);
	}
	/// <summary>
	/// Stores the server's player and spawn data where _SetMapInfo, _PreparePlayers and
	/// _StartLoading can read them, and only then runs those steps.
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
	/// After the base ready work, SendAIReady reports to the server that loading finished.
	/// </summary>
	public override void Req_BS_Ready()
	{
		base.Req_BS_Ready();
		Singleton<BattleServerClient>.Instance.sendPacketHandler.SendAIReady();
	}
	/// <summary>
	/// Both packet arguments are ignored; only CEO's battle start runs.
	/// </summary>
	public bool Res_BS_BattleStart(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, MafiaPacket.BattleStartInfo battle_start_info, MafiaPacket.BattleStartParam battle_start_param)
	{
		Singleton<CEO>.Instance.BattleStart();
		return true;
	}
	/// <summary>
	/// Passes the end info to BattleEnd and returns its result to the RMI stub.
	/// </summary>
	public bool Res_BS_BattleEnd(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, MafiaPacket.BattleEndInfo battle_end_info)
	{
		return BattleEnd(battle_end_info);
	}
	#endregion

}
