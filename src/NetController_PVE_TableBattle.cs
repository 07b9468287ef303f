/*
 * Runs the same matching handshake for a table battle, with a few differences. Every cancel passes
 * CEO.RestartGame as its follow-up, and the match request carries the battle type. The battle
 * server connect has no timeout, and there is no WAS start step: the controller joins the room
 * directly, using a map id taken from NetworkRsvDataHolder. When the battle server signals the
 * end, the controller tears down its battle state and disables itself, which unsubscribes every
 * handler through OnDisable. Req_Was_EndMatch is left empty.
 */
using BT2C;
using static BT2C.Stub;
using MafiaPacket;
using MAFIA;
using Nettention.Proud;
using Singleton;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NetController_PVE_TableBattle : NetController_PVE_Base
{
	/// <summary>
	/// Assigned in Req_WAS_Match by an as-cast of OwnerManager. Later steps dereference it, so
	/// Req_WAS_Match must run first.
	/// </summary>
	public BattleSceneManager_PVE_TableBattle OwnerEventManager;

	/// <summary>
	/// Starts true. DelayLoadingDeactivate clears it, and nothing in this class sets it back.
	/// </summary>
	private bool _delayLoading = true;

	public void DelayLoadingDeactivate()
	{
		this._delayLoading = false;
	}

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
		Singleton<BattleServerClient>.Instance.S2CStub.StartLoading -= new StartLoadingDelegate(this.Res_BS_StartLoad);
		Singleton<BattleServerClient>.Instance.S2CStub.BattleStart -= new BattleStartDelegate(this.Res_BS_BattleStart);
		Singleton<BattleServerClient>.Instance.S2CStub.PVEEnd -= new PVEEndDelegate(this.Res_BS_PVEEnd);
		Singleton<BattleServerClient>.Instance.S2CStub.PVENewWave -= new PVENewWaveDelegate(this.Res_BS_PVENewWave);
		Singleton<BattleServerClient>.Instance.S2CStub.FinishLoadingAllUser -= new FinishLoadingAllUserDelegate(this.Res_BS_Load_End);
	}

	/// <summary>
	/// Table battles send no end-of-match request. Their end is handled in Res_BS_PVEEnd.
	/// </summary>
	public override void Req_Was_EndMatch()
	{
	}

	/// <summary>
	/// After 25 seconds without a WAS reply, the match is cancelled with WAS_MATCH_FAIL and CEO
	/// restarts the game.
	/// </summary>
	public override void Req_WAS_Match()
	{
		this.OwnerEventManager = (this.OwnerManager as BattleSceneManager_PVE_TableBattle);
		this.battleType = this.OwnerEventManager.battleInfo.PVEBattleType;
		Singleton<CEO>.Instance.ReqTableBattle();
		base._ResetTimeOutTimer(delegate
		{
			this._CancelMatch(NetControllerBase.NetErrorType.WAS_MATCH_FAIL, new Action(Singleton<CEO>.Instance.RestartGame));
		}, 25f);
	}

	public void Res_WAS_Match_Reply()
	{
		Singleton<MatchingServerClient>.Instance.Connect(delegate(int _error)
		{
			this._CancelTimOutTimer();
			this._CancelMatch(NetControllerBase.NetErrorType.MS_CONNECT_FAIL, new Action(Singleton<CEO>.Instance.RestartGame));
		});
		base._ResetTimeOutTimer(delegate
		{
			this._CancelMatch(NetControllerBase.NetErrorType.MS_CONNECT_TIMEOUT, new Action(Singleton<CEO>.Instance.RestartGame));
		}, 10f);
	}

	public void Res_MS_Connect()
	{
		Singleton<MatchingServerClient>.Instance.Req_Attach();
		base._ResetTimeOutTimer(delegate
		{
			this._CancelMatch(NetControllerBase.NetErrorType.MS_ENTER_FAIL, new Action(Singleton<CEO>.Instance.RestartGame));
		}, 10f);
	}

	public bool Res_MS_Attach_Reply()
	{
		this._CancelTimOutTimer();
		this.Req_MS_Match();
		return true;
	}

	/// <summary>
	/// Passes the cached battle type as an int, so battleType must already be set by Req_WAS_Match.
	/// </summary>
	public override void Req_MS_Match()
	{
		Singleton<MatchingServerClient>.Instance.Req_Match((int)this.battleType);
		base._ResetTimeOutTimer(delegate
		{
			this._CancelMatch(NetControllerBase.NetErrorType.MS_REGISTER_FAIL, new Action(Singleton<CEO>.Instance.RestartGame));
		}, 10f);
	}

	public override bool Res_MS_Match_Register(ulong sReq_Time, int average_time)
	{
		this._CancelTimOutTimer();
		return true;
	}

	/// <summary>
	/// Same flow as the story controller: an incomplete code re-requests the match, and completion
	/// stores the ids and address, disconnects and connects to the battle server. The port cast
	/// keeps only the low 16 bits.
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
		Singleton<BattleServerClient>.Instance.m_server_port = (ushort)server_port;
		Singleton<BattleServerClient>.Instance.m_BattleType = (BattleType)type;
		Singleton<MatchingServerClient>.Instance.Disconnect();
		this.Req_BS_Connect();
		return true;
	}

	/// <summary>
	/// Unlike the other steps, no timeout is armed here, so only the connect failure callback can
	/// cancel at this point.
	/// </summary>
	public void Req_BS_Connect()
	{
		Singleton<BattleServerClient>.Instance.Connect(delegate(int _error)
		{
			this._CancelMatch(NetControllerBase.NetErrorType.BS_CONNECT_FAIL, new Action(Singleton<CEO>.Instance.RestartGame));
		});
	}

	/// <summary>
	/// Joins the battle room directly, with no WAS start request.
	/// </summary>
	public void Res_BS_Connect()
	{
		this.Req_BS_PVEJoin();
	}

	public void Req_BS_PVEJoin()
	{
		// Copies the table map id into battleInfo first, so the join uses it unless the
		// NorveTorSkillTest override is on.
		this.OwnerEventManager.battleInfo.table_match_map_id = Singleton<NetworkRsvDataHolder>.Instance.pve_table_battle_mapId;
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
			battleOptionInfo.map_id = (int)this.OwnerEventManager.battleInfo.table_match_map_id;
		}
		Singleton<BattleServerClient>.Instance.Proxy.Join(HostID.HostID_Server, RmiContext.SecureReliableSend, battleStartInfo, battleOptionInfo);
	}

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
	/// Yields once per frame while loading is still delayed and a tutorial is playing, then starts
	/// loading at the server's start point.
	/// </summary>
	private IEnumerator On_Start_Loading(LoadingInfo loading_info)
	{
		while (this._delayLoading && Singleton<TutorialManager>.Instance.isPlaying)
		{
			yield return null;
		}
		Singleton<CEO>.Instance.StartLoading(loading_info.start_point, this.OwnerManager.mapInfo);
		yield break;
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
	/// Stores the start parameters on OwnerEventManager. The dialogue handling matches the story
	/// controller: time is frozen while the popup is open, and a missing node is only logged.
	/// </summary>
	public bool Res_BS_BattleStart(HostID remote, RmiContext rmiContext, BattleStartInfo battle_start_info, BattleStartParam battle_start_param)
	{
		this.OwnerEventManager.battle_start_param = battle_start_param;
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
	/// Ignores base.BattleEnd's result, tears the battle down and always returns true.
	/// </summary>
	public bool Res_BS_PVEEnd(HostID remote, RmiContext rmiContext, BattleEndInfo battle_end_info)
	{
		base.BattleEnd(battle_end_info);
		this._ExitBattle();
		return true;
	}

	/// <summary>
	/// Resets time, touch and player state. It then stops this component's invokes and coroutines
	/// and disables it; disabling calls OnDisable, so later server messages no longer reach this
	/// controller.
	/// </summary>
	private void _ExitBattle()
	{
		Singleton<CEO>.Instance.ActivateSystemAsset(false);
		Singleton<TimeManager>.Instance.ResetTime();
		Singleton<CEO>.Instance.SetMultiTouch(false);
		Singleton<BattlePlayerManager>.Instance.OnQuitBattle();
		Singleton<TimeManager>.Instance.ResetTimeScale();
		base.CancelInvoke();
		base.StopAllCoroutines();
		base.enabled = false;
	}
}
