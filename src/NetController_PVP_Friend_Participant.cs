/*
 * Handles a friendly match for the requesting side. It registers a friendly battle on the matching
 * server, then moves to the battle ready zone and notifies the target user through the chat
 * server. It waits up to 150 seconds for an opponent, and its own cancel path shows an error popup
 * and shuts the match down.
 */
using System;
using BT2C;
using DefsEnum;
using MAFIA;
using MafiaPacket;
using MasterData;
using Nettention.Proud;
using Singleton;
using UnityEngine;
// 매칭을 시도한 유저(매칭 요청)
public class NetController_PVP_Friend_Participant : NetController_PVP_Friend
{
	#region MonoBeheivour
	/// <summary>
	/// Wires web auth, matching and battle server events to this controller's handlers while
	/// enabled; OnDisable must remove exactly the same set.
	/// </summary>
	private void OnEnable()
	{
		// WebAuthServer
		WASServerReceiver.RcvWASMatchReply += Res_WAS_Match_Reply;
		WASServerReceiver.RcvWASGetUserInfoDelegate += Res_WAS_GetUerInfo;

		// MatchingServer
		MatchingServerReceiver.RcvJoinServerComplete += Res_MS_Connect;
		MatchingServerReceiver.RcvAttachReply += Res_MS_Attach_Reply;
		MatchingServerReceiver.RcvMatchReply += Res_MS_Match;
		MatchingServerReceiver.RcvMatchRegister += Res_MS_Match_Register;
		MatchingServerReceiver.RcvCancelMatchReply += Res_Cancel_MS_Match;

		// BattleServer
		Singleton<BattleServerClient>.Instance.RcvJoinServerComplete += Res_BS_Connect;
		Singleton<BattleServerClient>.Instance.S2CStub.StartLoading += Res_BS_StartLoad;
		Singleton<BattleServerClient>.Instance.S2CStub.BattleStart += Res_BS_StartBattle;
		Singleton<BattleServerClient>.Instance.S2CStub.BattleEnd += Res_BS_BattleEnd;
		Singleton<BattleServerClient>.Instance.S2CStub.FinishLoadingAllUser += Res_BS_Load_End;
	}

	private void OnDisable()
	{
		// WebAuthServer
		WASServerReceiver.RcvWASMatchReply -= Res_WAS_Match_Reply;
		WASServerReceiver.RcvWASGetUserInfoDelegate -= Res_WAS_GetUerInfo;

		// MatchingServer
		MatchingServerReceiver.RcvJoinServerComplete -= Res_MS_Connect;
		MatchingServerReceiver.RcvAttachReply -= Res_MS_Attach_Reply;
		MatchingServerReceiver.RcvMatchReply -= Res_MS_Match;
		MatchingServerReceiver.RcvMatchRegister -= Res_MS_Match_Register;
		MatchingServerReceiver.RcvCancelMatchReply -= Res_Cancel_MS_Match;

		// BattleServer
		Singleton<BattleServerClient>.Instance.RcvJoinServerComplete -= Res_BS_Connect;
		Singleton<BattleServerClient>.Instance.S2CStub.StartLoading -= Res_BS_StartLoad;
		Singleton<BattleServerClient>.Instance.S2CStub.BattleStart -= Res_BS_StartBattle;
		Singleton<BattleServerClient>.Instance.S2CStub.BattleEnd -= Res_BS_BattleEnd;
		Singleton<BattleServerClient>.Instance.S2CStub.FinishLoadingAllUser -= Res_BS_Load_End;
	}
	#endregion

	/// <summary>
	/// Registers with the friendly battle type under the shared match ID and allows 10 seconds for
	/// registration.
	/// </summary>
	public override void Req_MS_Match()
	{
		Singleton<MatchingServerClient>.Instance.Req_FriendMatch(_battleSceneManager.info.matchID, BattleType.PVP_Friendlybattle);
		_ResetTimeOutTimer(() =>
		{
			_CancelMatch(NetControllerBase.NetErrorType.MS_REGISTER_FAIL);
		}, 10f);
	}

	/// <summary>
	/// After registration the player waits in the battle ready zone while the chat server is sent
	/// the target account ID, 0 and the match ID; no opponent within 150 seconds cancels the match.
	/// </summary>
	public override bool Res_MS_Match_Register(ulong sReq_Time, int average_time)
	{
		// 상대방에게 알림 후 로비에서 대기.
		Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.PVPBattleReady, null, new ReadyForBattlePopupData(BATTLE_POPUP_STATE.PVP_Friendly));
		Singleton<ChatServerClient>.Instance.ResponseFriendlyMatch(_battleSceneManager.info.targetUserAccountID ,0 ,_battleSceneManager.info.matchID);

		//------------------------------------------------------------------------
		// 타임아웃
		_ResetTimeOutTimer(() =>
		{
			_CancelMatch(NetControllerBase.NetErrorType.MS_MATCH_TIMOUT);       // 매칭서버가 매칭시간을 초과하였습니다.
		}, 150f);

		return true;
	}

	/// <summary>
	/// Replaces the inherited cancel without calling base. A non-NONE type shows text from the key
	/// Net_Error_ plus the enum name, so MS_MATCH_TIMOUT reads Net_Error_MS_MATCH_TIMOUT. The
	/// callback is passed only to that popup, so with NONE it is dropped. The timer, CEO and match
	/// state are then shut down.
	/// </summary>
	protected override void _CancelMatch(NetControllerBase.NetErrorType type, System.Action callback = null)
	{
		if (type != NetErrorType.NONE)
		{
			PopupManager.InfoOK_Text(Localization.Get(string.Format("Net_Error_{0}", type.ToString())), callback);
		}

		_CancelTimOutTimer();
		Singleton<CEO>.Instance.ShutDown();
		RadioStation.MatchCanceled();
	}
}
