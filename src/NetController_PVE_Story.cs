/*
 * Runs the network handshake for a story-mode PVE battle as a chain of callbacks. The chain goes
 * from a WAS match request to the matching server (connect, attach, match), then to a battle
 * server connect, a WAS story-start request and finally a join carrying the map id. Most steps
 * start a timeout through _ResetTimeOutTimer whose expiry calls _CancelMatch with an error for
 * that step, and the next reply or failure callback cancels it. OwnerStoryManager is set in
 * Req_WAS_Match and read by later steps, so that call must come first. After the battle,
 * Req_Was_EndMatch reports the story result and picks, from the returned result, which scenario or
 * completion path runs.
 */
using BT2C;
using static BT2C.Stub;
using MafiaDebug;
using MafiaPacket;
using MAFIA;
using Nettention.Proud;
using Singleton;
using UnityEngine;

public class NetController_PVE_Story : NetController_PVE_Base
{
	/// <summary>
	/// Assigned in Req_WAS_Match by an as-cast of OwnerManager; if OwnerManager is not a
	/// BattleSceneManager_PVE_Story it stays null and the next dereference throws.
	/// </summary>
	private BattleSceneManager_PVE_Story OwnerStoryManager;

	/// <summary>
	/// Must mirror OnDisable handler for handler. The stub handlers are wrapped in new delegate
	/// instances, and removal still works because delegate equality compares target and method.
	/// </summary>
	private void OnEnable()
	{
		WASServerReceiver.RcvWASMatchReply += this.Res_WAS_Match_Reply;
		MatchingServerReceiver.RcvJoinServerComplete += this.Res_MS_Connect;
		MatchingServerReceiver.RcvAttachReply += this.Res_MS_Attach_Reply;
		MatchingServerReceiver.RcvMatchReply += this.Res_MS_Match;
		MatchingServerReceiver.RcvMatchRegister += this.Res_MS_Match_Register;
		MatchingServerReceiver.RcvCancelMatchReply += this.Res_Cancel_MS_Match;
		Singleton<BattleServerClient>.Instance.RcvJoinServerComplete += this.Res_BS_Connect;
		Singleton<BattleServerClient>.Instance.S2CStub.StartLoading += new StartLoadingDelegate(this.Res_BS_StartLoad);
		Singleton<BattleServerClient>.Instance.S2CStub.BattleStart += new BattleStartDelegate(this.Res_BS_BattleStart);
		Singleton<BattleServerClient>.Instance.S2CStub.PVEEnd += new PVEEndDelegate(this.Res_BS_PVEEnd);
		Singleton<BattleServerClient>.Instance.S2CStub.PVENewWave += new PVENewWaveDelegate(this.Res_BS_PVENewWave);
		Singleton<BattleServerClient>.Instance.S2CStub.FinishLoadingAllUser += new FinishLoadingAllUserDelegate(this.Res_BS_Load_End);
	}

	private void OnDisable()
	{
		WASServerReceiver.RcvWASMatchReply -= this.Res_WAS_Match_Reply;
		MatchingServerReceiver.RcvJoinServerComplete -= this.Res_MS_Connect;
		MatchingServerReceiver.RcvAttachReply -= this.Res_MS_Attach_Reply;
		MatchingServerReceiver.RcvMatchReply -= this.Res_MS_Match;
		MatchingServerReceiver.RcvMatchRegister -= this.Res_MS_Match_Register;
		MatchingServerReceiver.RcvCancelMatchReply -= this.Res_Cancel_MS_Match;
		Singleton<BattleServerClient>.Instance.RcvJoinServerComplete -= this.Res_BS_Connect;
		// Only the stub unsubscriptions are guarded, so a null S2CStub skips them while the other
		// handlers are still removed.
		if (Singleton<BattleServerClient>.Instance.S2CStub != null)
		{
			Singleton<BattleServerClient>.Instance.S2CStub.StartLoading -= new StartLoadingDelegate(this.Res_BS_StartLoad);
			Singleton<BattleServerClient>.Instance.S2CStub.BattleStart -= new BattleStartDelegate(this.Res_BS_BattleStart);
			Singleton<BattleServerClient>.Instance.S2CStub.PVEEnd -= new PVEEndDelegate(this.Res_BS_PVEEnd);
			Singleton<BattleServerClient>.Instance.S2CStub.PVENewWave -= new PVENewWaveDelegate(this.Res_BS_PVENewWave);
			Singleton<BattleServerClient>.Instance.S2CStub.FinishLoadingAllUser -= new FinishLoadingAllUserDelegate(this.Res_BS_Load_End);
		}
	}

	public override void Req_Was_EndMatch()
	{
		Player userPlayer = Singleton<BattlePlayerManager>.Instance.GetUserPlayer();
		WAS_END_STORY_BATTLE storyEnd = new WAS_END_STORY_BATTLE();
		storyEnd.reqData.story_difficulty = this.OwnerStoryManager.battleInfo.difficulty;
		storyEnd.reqData.story_chapter = this.OwnerStoryManager.battleInfo.chapter;
		storyEnd.reqData.story_spot = this.OwnerStoryManager.battleInfo.spot;
		storyEnd.reqData.story_step = this.OwnerStoryManager.battleInfo.step;
		// Only the "battle_result" key is mapped, into NetworkRsvDataHolder.battleResult. Every
		// other key is ignored and still reported as Success.
		storyEnd.resReadWasCustomDataFn += delegate(LitJson.JsonReader _reader, string _str)
		{
			if (_str == "battle_result")
			{
				Singleton<NetworkRsvDataHolder>.Instance.battleResult = LitJson.JsonMapper.ToObject<MasterData.BattleResult>(_reader);
			}
			return WasDataResult.Success;
		};
		// A loss plays the story end and flags the result. A replay only flags it. A completed
		// step calls RequestCompleteStep with the same four keys and does not set the flag here.
		// Any other win just sets the flag.
		storyEnd.resWasDataSuccessFn += delegate(WASPacketBase _packet)
		{
			Singleton<ScenarioManager>.Instance.PlayWin = Singleton<NetworkRsvDataHolder>.Instance.battleResult.IsWin;
			if (!Singleton<NetworkRsvDataHolder>.Instance.battleResult.IsWin)
			{
				Singleton<ScenarioManager>.Instance.PlayStoryEnd();
				Singleton<GameManager>.Instance.recievedGameResult = true;
				return;
			}
			if (Singleton<ScenarioManager>.Instance.GetStoryReplayCheck())
			{
				Singleton<GameManager>.Instance.recievedGameResult = true;
				return;
			}
			if (Singleton<ScenarioManager>.Instance.PlayStepCompleteCheck())
			{
				Singleton<ScenarioManager>.Instance.RequestCompleteStep(this.OwnerStoryManager.battleInfo.difficulty, this.OwnerStoryManager.battleInfo.chapter, this.OwnerStoryManager.battleInfo.spot, this.OwnerStoryManager.battleInfo.step, null);
				return;
			}
			Singleton<GameManager>.Instance.recievedGameResult = true;
		};
		// A server-side error marks the result as received, the same as the non-completing success
		// paths.
		storyEnd.resWasDataErrorFn += delegate(MasterData.WASObject_Error _error)
		{
			Singleton<GameManager>.Instance.recievedGameResult = true;
		};
		// Assigned with = rather than +=, so it replaces any handler already set. The OK button of
		// the popup exits to the lobby.
		storyEnd.resNetErrorFn = delegate(WASPacketBase _packet)
		{
			PopupManager.InfoOK(Localization.Format("Info_Msg_UnstableServer", new object[]
			{
				_packet.responseData
			}), delegate
			{
				Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager.ExitGameToLobby(GAME_ZONE_TYPE.Lobby);
			});
		};
		storyEnd.Send(true);
	}

	/// <summary>
	/// First step of the chain. It caches the typed manager and battle type, then asks CEO for the
	/// match. The reply arrives through WASServerReceiver.RcvWASMatchReply as Res_WAS_Match_Reply,
	/// and if nothing arrives within 25 seconds the match is cancelled with NONE.
	/// </summary>
	public override void Req_WAS_Match()
	{
		this.OwnerStoryManager = (this.OwnerManager as BattleSceneManager_PVE_Story);
		this.battleType = this.OwnerStoryManager.battleInfo.PVEBattleType;
		Singleton<CEO>.Instance.ReqDuel(false);
		base._ResetTimeOutTimer(delegate
		{
			this._CancelMatch(NetControllerBase.NetErrorType.NONE, null);
		}, 25f);
	}

	/// <summary>
	/// The connect failure callback cancels the timer before cancelling the match, so the 10-second
	/// timeout cannot raise a second cancel afterwards.
	/// </summary>
	public void Res_WAS_Match_Reply()
	{
		Singleton<MatchingServerClient>.Instance.Connect(delegate(int _error)
		{
			this._CancelTimOutTimer();
			this._CancelMatch(NetControllerBase.NetErrorType.MS_CONNECT_FAIL, null);
		});
		base._ResetTimeOutTimer(delegate
		{
			this._CancelMatch(NetControllerBase.NetErrorType.MS_CONNECT_TIMEOUT, null);
		}, 10f);
	}

	/// <summary>
	/// Reached through MatchingServerReceiver.RcvJoinServerComplete. It sends the attach request,
	/// which must answer within 10 seconds or the match is cancelled with MS_ENTER_FAIL.
	/// </summary>
	public void Res_MS_Connect()
	{
		Singleton<MatchingServerClient>.Instance.Req_Attach();
		base._ResetTimeOutTimer(delegate
		{
			this._CancelMatch(NetControllerBase.NetErrorType.MS_ENTER_FAIL, null);
		}, 10f);
	}

	public bool Res_MS_Attach_Reply()
	{
		this._CancelTimOutTimer();
		this.Req_MS_Match();
		return true;
	}

	/// <summary>
	/// Sends Req_Match with no battle type. Res_MS_Match also calls this, so each incomplete match
	/// reply restarts the 10-second register timeout.
	/// </summary>
	public override void Req_MS_Match()
	{
		Singleton<MatchingServerClient>.Instance.Req_Match();
		base._ResetTimeOutTimer(delegate
		{
			this._CancelMatch(NetControllerBase.NetErrorType.MS_REGISTER_FAIL, null);
		}, 10f);
	}

	/// <summary>
	/// Only stops the timer. From here until Res_MS_Match, this class has no timeout running.
	/// </summary>
	public override bool Res_MS_Match_Register(ulong matchStartTime, int average_time)
	{
		this._CancelTimOutTimer();
		return true;
	}

	/// <summary>
	/// Any code other than MATCH_SERVER_MATCH_COMPLETE re-requests the match and returns. On
	/// completion it stores the ids and the battle server address on BattleServerClient, drops the
	/// matching server connection and then connects to the battle server.
	/// </summary>
	public bool Res_MS_Match(ulong user_id, ulong vs_user_id, string room_id, int type, string server_ip, int server_port, int code, ulong sMatch_Time)
	{
		if (code != NET_CONST.MATCH_SERVER_MATCH_COMPLETE)
		{
			this.Req_MS_Match();
			return true;
		}
		RadioStation.MatchReply();
		Singleton<BattleServerClient>.Instance.battleStartInfo.user_id = user_id;
		Singleton<BattleServerClient>.Instance.battleStartInfo.vs_user_id = vs_user_id;
		Singleton<BattleServerClient>.Instance.battleStartInfo.room_id = room_id;
		Singleton<BattleServerClient>.Instance.m_server_ip = server_ip;
		// In the default unchecked context the cast keeps the low 16 bits, so 7000 stays 7000 but
		// 70000 becomes 4464.
		Singleton<BattleServerClient>.Instance.m_server_port = (ushort)server_port;
		Singleton<BattleServerClient>.Instance.m_BattleType = (BattleType)type;
		Singleton<MatchingServerClient>.Instance.Disconnect();
		this.Req_BS_Connect();
		return true;
	}

	/// <summary>
	/// Same pattern as the matching server connect: the failure callback stops the timer, and a
	/// 10-second timeout covers a missing join-complete event.
	/// </summary>
	public void Req_BS_Connect()
	{
		Singleton<BattleServerClient>.Instance.Connect(delegate(int _error)
		{
			this._CancelTimOutTimer();
			this._CancelMatch(NetControllerBase.NetErrorType.BS_CONNECT_FAIL, null);
		});
		base._ResetTimeOutTimer(delegate
		{
			this._CancelMatch(NetControllerBase.NetErrorType.BS_CONNECT_TIMEOUT, null);
		}, 10f);
	}

	/// <summary>
	/// Virtual so subclasses can change the join. During tutorials BATTLE_03 and BATTLE_04 it
	/// notifies RadioStation before joining.
	/// </summary>
	public virtual void Res_BS_Connect()
	{
		if (Singleton<TutorialManager>.Instance.PlayingTutorialID == TutorialID.BATTLE_03 || Singleton<TutorialManager>.Instance.PlayingTutorialID == TutorialID.BATTLE_04)
		{
			RadioStation.JackDataLoaded();
		}
		this._Join();
	}

	private void _Join()
	{
		RadioStation.BattleStepChange(BattleStep.BattleServer_Join);
		this.Req_WAS_PVEStart();
	}

	/// <summary>
	/// Sends the same four story keys that Req_Was_EndMatch later reports. On success it stops the
	/// 25-second timeout and joins the battle room. A data error cancels with NONE and a network
	/// error with WAS_LOAD_OPPONENT_FAIL.
	/// </summary>
	public void Req_WAS_PVEStart()
	{
		WAS_START_STORY_BATTLE storyStart = new WAS_START_STORY_BATTLE();
		storyStart.reqData.story_difficulty = this.OwnerStoryManager.battleInfo.difficulty;
		storyStart.reqData.story_chapter = this.OwnerStoryManager.battleInfo.chapter;
		storyStart.reqData.story_spot = this.OwnerStoryManager.battleInfo.spot;
		storyStart.reqData.story_step = this.OwnerStoryManager.battleInfo.step;
		storyStart.resWasDataSuccessFn += delegate(WASPacketBase _packet)
		{
			this._CancelTimOutTimer();
			this.Req_BS_StroyJoin();
		};
		storyStart.resWasDataErrorFn += delegate(MasterData.WASObject_Error _error)
		{
			this._CancelMatch(NetControllerBase.NetErrorType.NONE, null);
		};
		storyStart.resNetErrorFn = delegate(WASPacketBase _packet)
		{
			this._CancelMatch(NetControllerBase.NetErrorType.WAS_LOAD_OPPONENT_FAIL, null);
		};
		storyStart.Send(true);
		base._ResetTimeOutTimer(delegate
		{
			this._CancelMatch(NetControllerBase.NetErrorType.WAS_LOAD_OPPONENT_FAIL, null);
		}, 25f);
	}

	/// <summary>
	/// Copies the three ids into a fresh BattleStartInfo instead of passing the stored one. The map
	/// id comes from the NorveTorSkillTest override when useCustomMapId is set, otherwise from
	/// battleInfo.mapId. The server answers through StartLoading, handled by Res_BS_StartLoad.
	/// </summary>
	public void Req_BS_StroyJoin()
	{
		BattleStartInfo battleStartInfo = new BattleStartInfo();
		battleStartInfo.room_id = Singleton<BattleServerClient>.Instance.battleStartInfo.room_id;
		battleStartInfo.user_id = Singleton<BattleServerClient>.Instance.battleStartInfo.user_id;
		battleStartInfo.vs_user_id = Singleton<BattleServerClient>.Instance.battleStartInfo.vs_user_id;
		BattleOptionInfo battleOptionInfo = new BattleOptionInfo();
		battleOptionInfo.game_mode = GameMode.PVE;
		if (Singleton<NorveTorSkillTest>.Instance.useCustomMapId)
		{
			battleOptionInfo.map_id = Singleton<NorveTorSkillTest>.Instance.customMapId;
		}
		else
		{
			battleOptionInfo.map_id = (int)this.OwnerStoryManager.battleInfo.mapId;
		}
		Singleton<BattleServerClient>.Instance.Proxy.Join(HostID.HostID_Server, RmiContext.SecureReliableSend, battleStartInfo, battleOptionInfo);
	}

	/// <summary>
	/// Stores the server's spawn, wave and loading data before calling the three base steps, which
	/// run in this order: map info, players, loading.
	/// </summary>
	public bool Res_BS_StartLoad(HostID remote, RmiContext rmiContext, int userPlayerID, ulong RoomHost_UserID, LoadingInfo loading_info, PlayerSpawnInfos spawninfo, WaveInfo waveinfo)
	{
		Singleton<NetworkRsvDataHolder>.Instance.battleUserPlayerId = userPlayerID;
		Singleton<NetworkRsvDataHolder>.Instance.battleHostUserId = RoomHost_UserID;
		Singleton<NetworkRsvDataHolder>.Instance.spawnInfos_New = spawninfo;
		Singleton<NetworkRsvDataHolder>.Instance.waveInfos_New = waveinfo;
		this.OwnerManager.loadingInfo = loading_info;
		base._SetMapInfo();
		base._PreparePlayers();
		base._StartLoading();
		return true;
	}

	/// <summary>
	/// Calls the base first, then zeroes vs_user_id, then sends the PVE ready packet.
	/// </summary>
	public override void Req_BS_Ready()
	{
		base.Req_BS_Ready();
		Singleton<BattleServerClient>.Instance.battleStartInfo.vs_user_id = 0UL;
		Singleton<BattleServerClient>.Instance.sendPacketHandler.SendPVEReady();
	}

	/// <summary>
	/// When the current play step contains dialogue, game time is frozen (time scale 0) while the
	/// dialogue popup is open, and the popup's close callback restores it. A missing dialogue node
	/// is logged, but the popup is still opened with that null node.
	/// </summary>
	public bool Res_BS_BattleStart(HostID remote, RmiContext rmiContext, BattleStartInfo battle_start_info, BattleStartParam battle_start_param)
	{
		this.OwnerManager.battle_start_param = battle_start_param;
		Singleton<CEO>.Instance.BattleStart();
		if (MasterDataExtension.IsContainDialogue(Singleton<ScenarioManager>.Instance.PlayStep))
		{
			Singleton<TimeManager>.Instance.SetTimeScale(0f);
			StoryDialogueNode dialogueNode = Singleton<CSVManager>.Instance.storyDialogueTable.GetDialogueNode(Singleton<ScenarioManager>.Instance.PlayStep.StoryDialogueID);
			if (dialogueNode == null)
			{
				MafiaDebug.Debug.LogErrorFormat("Invalid Story Dialogue ID : {0}", new object[]
				{
					Singleton<ScenarioManager>.Instance.PlayStep.StoryDialogueID
				});
			}
			PopupManager.Open<StoryDialoguePopup>(dialogueNode, null, delegate(PopupBase popupbase)
			{
				Singleton<TimeManager>.Instance.ResetTimeScale();
			}, true);
		}
		return true;
	}

	/// <summary>
	/// Returns base.BattleEnd's result directly. The result report and any exit are left to
	/// Req_Was_EndMatch and the base class.
	/// </summary>
	public bool Res_BS_PVEEnd(HostID remote, RmiContext rmiContext, BattleEndInfo battle_end_info)
	{
		return base.BattleEnd(battle_end_info);
	}
}
