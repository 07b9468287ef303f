/*
 * Drives a normal-mode match against an AI bot as a chain of callbacks: a WAS duel request,
 * matching server connect and attach, a WAS request for the bot's data, a matching server match
 * request, then battle server connect, AI join, loading and battle start. Most steps arm a timeout
 * through _ResetTimeOutTimer that cancels the match with an error naming that step, and the next
 * step's request replaces that timer. Handlers are subscribed in OnEnable and removed in
 * OnDisable, so the chain advances only while the component is enabled. _aiPoolID, filled from the
 * bot-info reply, is later used to pick a random AI profile for the enemy player when spawn
 * contexts are turned into player info.
 */
using UnityEngine;
using Nettention.Proud;
using MasterData;
using MAFIA;

public class NetController_Normal_AI : NetControllerBase {

	/// <summary>
	/// Read from the "ai_pool_id" field of the bot-info reply and passed to
	/// aiTable.GetRandomAIInfo; it stays 0 until that reply has been parsed.
	/// </summary>
	private uint _aiPoolID = 0;

	public NetController_Normal_AI()
	{
	}

	void OnEnable()
	{
		WASServerReceiver.RcvWASMatchReply		+= Res_WAS_Match_Reply;
		WASServerReceiver.RcvWASGetAIBotInfo	+= Res_WAS_GetUerInfo;

		MatchingServerReceiver.RcvJoinServerComplete	+= Res_MS_Connect;
		MatchingServerReceiver.RcvAttachReply			+= Res_MS_Attach_Reply;
		MatchingServerReceiver.RcvMatchReply			+= Res_MS_Match;
		MatchingServerReceiver.RcvMatchRegister			+= Res_MS_Match_Register;
		MatchingServerReceiver.RcvCancelMatchReply		+= Res_Cancel_MS_Match;


		BattleServerClient.Instance.RcvJoinServerComplete	+= Res_BS_Connect;
		BattleServerClient.Instance.S2CStub.StartLoading	+= Res_BS_StartLoad;
		BattleServerClient.Instance.S2CStub.BattleStart		+= Res_BS_BattleStart;
		BattleServerClient.Instance.S2CStub.BattleEnd		+= Res_BS_BattleEnd;
		BattleServerClient.Instance.S2CStub.FinishLoadingAllUser	+= Res_BS_Load_End;
	}

	void OnDisable()
	{
		WASServerReceiver.RcvWASMatchReply		-= Res_WAS_Match_Reply;
		WASServerReceiver.RcvWASGetAIBotInfo	-= Res_WAS_GetUerInfo;

		MatchingServerReceiver.RcvJoinServerComplete	-= Res_MS_Connect;
		MatchingServerReceiver.RcvAttachReply			-= Res_MS_Attach_Reply;
		MatchingServerReceiver.RcvMatchReply			-= Res_MS_Match;
		MatchingServerReceiver.RcvMatchRegister			-= Res_MS_Match_Register;

		MatchingServerReceiver.RcvCancelMatchReply		-= Res_Cancel_MS_Match;

		BattleServerClient.Instance.RcvJoinServerComplete	-= Res_BS_Connect;
		BattleServerClient.Instance.S2CStub.StartLoading	-= Res_BS_StartLoad;
		BattleServerClient.Instance.S2CStub.BattleStart		-= Res_BS_BattleStart;
		BattleServerClient.Instance.S2CStub.BattleEnd		-= Res_BS_BattleEnd;
		BattleServerClient.Instance.S2CStub.FinishLoadingAllUser	-= Res_BS_Load_End;
	}

	/// <summary>
	/// User and User_ai spawns yield info only when spawn_id equals the enemy account, so the local
	/// user's own spawn returns null; every other spawn type is looked up in the player table by
	/// spawn_id.
	/// </summary>
	protected override MafiaPacket.UnitIDInfo _GetPlayerInfo(ref MafiaPacket.SpawnedContextInfo playerContextInfo, out cPlayerInfo playerInfo )
	{
        playerInfo = null;
		if(playerContextInfo.spawn_type == MafiaPacket.SpawnTypeEnum.User || playerContextInfo.spawn_type == MafiaPacket.SpawnTypeEnum.User_ai)
		{
			if(playerContextInfo.spawn_id == EnemyUserData.Instance.account_idx )
			{
				playerInfo					= BattleDataConvertor.TocPlayerInfo(EnemyUserData.Instance);
                // Only the first shooter receives an AI profile, picked at random from the pool
                // named by _aiPoolID.
                playerInfo.shooters[0].shooterBaseInfo.AIInfo	= Singleton.Singleton<CSVManager>.Instance.aiTable.GetRandomAIInfo(_aiPoolID);
			}
		}
		else
		{
            playerInfo = Singleton.Singleton<CSVManager>.Instance.playerTable.TocPlayerInfo((uint)playerContextInfo.spawn_id);
		}
        
		if(playerInfo != null)
		{
			MafiaPacket.UnitIDInfo unitID = BattleDataConvertor.ToUnitIDInfo(playerContextInfo);
			BattleDataConvertor.MappingcPlayerInfo(ref playerInfo, unitID );
			return unitID;
		}
		return null;
	}


	/// <summary>
	/// Unlike _GetPlayerInfo, only an exact User spawn takes the enemy branch here; User_ai and
	/// every other type fall through to the player table lookup.
	/// </summary>
	protected override void _PrepareSpawnPlayer( MafiaPacket.SpawnedContextInfo spawnInfo)
	{
		MafiaPacket.SpawnedContextInfo playerContextInfo = spawnInfo;
		if(playerContextInfo == null){ return;}

		cPlayerInfo playerInfo = null;
		if(playerContextInfo.spawn_type == MafiaPacket.SpawnTypeEnum.User && playerContextInfo.spawn_id == EnemyUserData.Instance.account_idx  )
		{
			playerInfo					= BattleDataConvertor.TocPlayerInfo(EnemyUserData.Instance);
			playerInfo.shooters[0].shooterBaseInfo.AIInfo	= Singleton.Singleton<CSVManager>.Instance.aiTable.GetRandomAIInfo(_aiPoolID);
		}
		else if(playerContextInfo.spawn_type != MafiaPacket.SpawnTypeEnum.User )
		{
			playerInfo = Singleton.Singleton<CSVManager>.Instance.playerTable.TocPlayerInfo((uint)playerContextInfo.spawn_id);
		}



		// Team is set by comparing team ids: with a local team_id of 1, a spawn on team 1 becomes
		// FRIENDLY and a spawn on team 2 becomes ENEMY.
		playerInfo.playerData.team					= BattlePlayerInfoHolder.Instance.localUserIds.team_id == spawnInfo.unit_id_info.team_id ? BATTLE_TEAM.FRIENDLY : BATTLE_TEAM.ENEMY;
		playerInfo.playerData.spawnType						= playerContextInfo.spawn_type;
		// Players built here are never the local user and are never marked as the controlled
		// target.
		playerInfo.playerData.localUser				= false;
		playerInfo.playerData.controlledTarget		= false;

		SpawnInfoId spawnId;
		spawnId.spawn_id				 =  (int)playerContextInfo.spawn_id;
		spawnId.spawn_type				 = playerContextInfo.spawn_type;


		MafiaPacket.UnitIDInfo unitID = BattleDataConvertor.ToUnitIDInfo(playerContextInfo);
		BattleDataConvertor.MappingcPlayerInfo(ref playerInfo, unitID );

		// Host AI data is applied after unit ids are mapped, so it works on the final player info
		// before that info is queued for loading.
		_SetHostAIData(playerInfo);
		BattlePlayerLoader.Instance.AddLoadPlayer(new BattlePlayerLoaderInfo(spawnId, playerInfo, true, null, unitID ));
	}
		


	



	/// <summary>
	/// Reports the end of the AI battle to WAS; a network error shows an unstable-server popup and
	/// returns to the lobby once it is confirmed.
	/// </summary>
	public override void Req_Was_EndMatch()
	{
		MafiaAnswer.LogBattleFlow("END PVP");

		Player userPlayer		= BattlePlayerManager.Instance.GetUserPlayer();
		
		WAS_END_NORMAL_BATTLE_AI packet		=   new WAS_END_NORMAL_BATTLE_AI();
		
		// The room id was stored in battleStartInfo by Res_MS_Match when the match completed.
		packet.reqData.ai_room_id		 = BattleServerClient.Instance.battleStartInfo.room_id;
		
		
		packet.resReadWasCustomDataFn += (LitJson.JsonReader _reader, string _str) =>
		{
			return GameManager.Instance.WasCustomGameResultFn(_reader, _str);
		};
		packet.resWasDataErrorFn += (_error) =>
		{
			GameManager.Instance.WasErrorGameResultFn(_error);
			
		};
		packet.resNetErrorFn = (_packet) =>
		{
			PopupManager.InfoOK( Localization.Format("Info_Msg_UnstableServer", _packet.responseData), ()=>
			{
				GameManager.Instance.battleSceneManagerHolder.GetManager.ExitGameToLobby(GAME_ZONE_TYPE.Lobby);
			});
		};
		
		packet.Send(loadingIndicator:true);
	}


	/// <summary>
	/// Starts the chain; a timeout of 25, where most later steps use the default, cancels with
	/// WAS_MATCH_FAIL if no match reply arrives.
	/// </summary>
	public override void Req_WAS_Match()
	{
		CEO.Instance.ReqDuel(false);

		_ResetTimeOutTimer( ()=>
		                   {
			_CancelMatch( NetErrorType.WAS_MATCH_FAIL );
		},25);
	}
	public void Res_WAS_Match_Reply()
	{
		// On a connect error the timer is cancelled before the match, so the timeout armed below
		// cannot fire a second cancel.
		MatchingServerClient.Instance.Connect( (int _error) =>
		                                      {
			_CancelTimOutTimer();
			_CancelMatch( NetErrorType.MS_CONNECT_FAIL );
		});


		// 타임아웃.
		_ResetTimeOutTimer( ()=>
		                   {
			_CancelMatch( NetErrorType.MS_CONNECT_TIMEOUT);
		});
	}
	
	public void Res_MS_Connect()
	{
		// Attaching is the next step once connected; the connect timeout is replaced by an
		// enter-fail timeout.
		MatchingServerClient.Instance.Req_Attach();
		
		// 타임아웃.
		_ResetTimeOutTimer( ()=>
		                   {
			_CancelMatch( NetErrorType.MS_ENTER_FAIL);
		});
	}
	
	public bool Res_MS_Attach_Reply()
	{
		
		// A successful attach moves straight on to the bot-info request; the handler always
		// reports true.
		Req_WAS_GetUerInfo();
		return true;
	}
	// Matching Server 초기화 끝.

	// 상대 유저 데이터 요청 시작.
	public override void Req_WAS_GetUerInfo()
	{
		WAS_GET_NORMAL_AI_BOT_INFO packet = new WAS_GET_NORMAL_AI_BOT_INFO();
		
		packet.resReadWasCustomDataFn += (LitJson.JsonReader _reader, string _str) =>
		{
			// Only the "ai_pool_id" field is read; every field, including unknown ones, is
			// reported as Success.
			if(_str == "ai_pool_id")
			{
				_aiPoolID = LitJson.JsonMapper.ToObject<uint>(_reader);
			}
			return WasDataResult.Success;
		};
		// Success raises WASGetAIBotInfo, which this controller handles in Res_WAS_GetUerInfo to
		// continue with Req_MS_Match.
		packet.resWasDataSuccessFn += (_packet) =>
		{
			// 타임아웃 타이머 제거.
			_CancelTimOutTimer();				
			RadioStation.EnemyDataLoaded();
			WASServerReceiver.WASGetAIBotInfo();
			
		};
		packet.resWasDataErrorFn += (_error) =>
		{
			// A WAS data error cancels with NONE, while a network error cancels with
			// WAS_LOAD_OPPONENT_FAIL.
			_CancelMatch(NetErrorType.NONE);
			
		};
		packet.resNetErrorFn = (_packet) =>
		{
			_CancelMatch(NetErrorType.WAS_LOAD_OPPONENT_FAIL);
		};
		
		packet.Send(loadingIndicator:true);

		
		// 타임아웃.
		_ResetTimeOutTimer( ()=>
		                   {
			// The timer is armed after Send, replacing the enter-fail timeout from Res_MS_Connect.
			_CancelMatch(NetErrorType.WAS_LOAD_OPPONENT_FAIL);
		},25);
	}
	
	
	
	public void Res_WAS_GetUerInfo()
	{
		Req_MS_Match();
	}
	// 상대 유저 데이터 요청 끝.
	
	// Matching Server와 게임 시작 시도 시작.
	public override void Req_MS_Match()
	{
		
		// 대전을 할 유저.
		MatchingServerClient.Instance.Req_Match();
		
		// 타임아웃.
		_ResetTimeOutTimer( ()=>
		                   {
			_CancelMatch(NetErrorType.MS_REGISTER_FAIL);
		});
	}
	

	/// <summary>
	/// Registration only cancels the timeout and arms no new one, so waiting for the match result
	/// itself has no timer.
	/// </summary>
	public override bool Res_MS_Match_Register(ulong sReq_Time, int average_time)
	{       
		_CancelTimOutTimer();
		return true;
	}
	
	public bool Res_MS_Match(ulong user_id, ulong vs_user_id, string room_id, int type, string server_ip, int server_port, int code, ulong sMatch_Time)
	{
		// Any code other than MATCH_SERVER_MATCH_COMPLETE sends the match request again, which
		// also rearms the register timeout.
		if(code != NET_CONST.MATCH_SERVER_MATCH_COMPLETE)
		{
			Req_MS_Match();
		}
		else
		{
			RadioStation.MatchReply();			
			BattleServerClient.Instance.battleStartInfo.user_id			= user_id;
			BattleServerClient.Instance.battleStartInfo.room_id			= room_id;
			BattleServerClient.Instance.m_server_ip					= server_ip;
			BattleServerClient.Instance.m_server_port					= (ushort)server_port;
            BattleServerClient.Instance.m_BattleType                    = (MafiaPacket.BattleType)type;
			// The opponent id comes from EnemyUserData rather than the vs_user_id passed in.
			BattleServerClient.Instance.battleStartInfo.vs_user_id		= EnemyUserData.Instance.account_idx;
			// The matching server is disconnected before the battle server connect starts.
			MatchingServerClient.Instance.Disconnect();
			Req_BS_Connect();
		}


		return true; 
	}
	// Matching Server와 게임 시작 시도 끝.
	
	// Battle Server 초기화 시작.
	public void Req_BS_Connect()
	{

		// No timeout is armed for this connect; only its error callback cancels the match.
		BattleServerClient.Instance.Connect( (int _error) =>
		                                    {
			_CancelTimOutTimer();
			_CancelMatch(NetErrorType.BS_CONNECT_FAIL);
   
		});
		
	}
	
	public void Res_BS_Connect()
	{
		// After the battle step is announced, the AI join request continues the flow.
		RadioStation.BattleStepChange(BattleStep.BattleServer_Join);
		
		Req_BS_AIJoin();
	}
	
	public virtual void Req_BS_AIJoin()
	{
		
		
		// Sends the AI join to the battle server, then notifies WAS of the battle start with
		// ai_battle set to 2; that WAS packet gets no callbacks.
		BattleServerClient.Instance.sendPacketHandler.SendAIJoin(MafiaPacket.GameMode.Normal_AI );
		
		WAS_START_NORMAL_BATTLE packet		= new WAS_START_NORMAL_BATTLE();
		
		packet.reqData.ai_battle		= 2;
		
		
		packet.Send(loadingIndicator:true);
	}
	
	/// <summary>
	/// Stores the ids, spawn and wave infos before preparing, since the later steps read them from
	/// NetworkRsvDataHolder and OwnerManager.
	/// </summary>
	public bool Res_BS_StartLoad(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext
	                             , int userPlayerID, ulong RoomHost_UserID, MafiaPacket.LoadingInfo loading_info
	                             , MafiaPacket.PlayerSpawnInfos spawninfo, MafiaPacket.WaveInfo waveinfo)
	{
		NetworkRsvDataHolder.Instance.battleUserPlayerId	= userPlayerID;
		NetworkRsvDataHolder.Instance.battleHostUserId		= RoomHost_UserID;
		NetworkRsvDataHolder.Instance.spawnInfos_New		= spawninfo;
		NetworkRsvDataHolder.Instance.waveInfos_New			= waveinfo;
		OwnerManager.loadingInfo							= loading_info;

		if(NorveTorSkillTest.Instance.useCustomMapId)
		{
			// The test flag swaps in a custom map id; otherwise the server's map id is kept.
			OwnerManager.loadingInfo.battle_map_id				= NorveTorSkillTest.Instance.customMapId;
		}
		else
		{
			OwnerManager.loadingInfo.battle_map_id				= loading_info.battle_map_id;
		}

		// Map info is set first, then players are prepared, loading starts and the loading-screen
		// player info is built.
		_SetMapInfo();
		
		_PreparePlayers();
		_StartLoading();
		_StartLoadingPlayerInfo(spawninfo);   //시작..
		return true;
	}

	public override void Req_BS_Ready()
	{
		base.Req_BS_Ready();

		// The base ready step runs before the AI ready packet is sent.
		BattleServerClient.Instance.sendPacketHandler.SendAIReady();
	}

	public bool Res_BS_BattleStart(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, MafiaPacket.BattleStartInfo battle_start_info, MafiaPacket.BattleStartParam battle_start_param)
	{
		CEO.Instance.BattleStart();

		return true;
	}

	public bool Res_BS_BattleEnd(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, MafiaPacket.BattleEndInfo battle_end_info)
	{
		return BattleEnd(battle_end_info);
	}

	protected override void _StartLoadingPlayerInfo(MafiaPacket.PlayerSpawnInfos spawninfo)
	{
		LoadingPlayerInfo loadingPlayerInfo = new LoadingPlayerInfo();

		// Only spawns of type User whose spawn_id is the local account are used; each such spawn
		// adds the local user as a team member and the enemy as an opponent, both with that
		// spawn's player_id.
		int spawnCount = spawninfo.spawns_.Count;
		for(int i = 0; i < spawnCount; i++)
		{
			var spawn = spawninfo.spawns_[i];
			if(spawn.spawn_type != MafiaPacket.SpawnTypeEnum.User || spawn.spawn_id != LocalUserData.Instance.account_idx)
			{
				continue;
			}

			// A missing family gives an empty family name rather than a null.
			string localFamilyName	= LocalUserData.Instance.family == null ? string.Empty : LocalUserData.Instance.family.family_name;
			string enemyFamilyName	= EnemyUserData.Instance.family == null ? string.Empty : EnemyUserData.Instance.family.family_name;

			loadingPlayerInfo.AddTeamMember(new LoadingPlayerCellData(spawn.unit_id_info.player_id, LocalUserData.Instance.character_master_id, localFamilyName, LocalUserData.Instance.user_nickname, false));
			loadingPlayerInfo.AddOpponentMember(new LoadingPlayerCellData(spawn.unit_id_info.player_id, EnemyUserData.Instance.character_master_id, enemyFamilyName, EnemyUserData.Instance.user_nickname, true));
		}

		NetworkRsvDataHolder.Instance.loading_playerInfo = loadingPlayerInfo;
	}
}
