/*
 * Handles the family match for the accepting side. It reuses the family controller's flow but
 * sends an accept request to the matching server. Its cancel path skips the web auth cancel
 * request the family controller sends.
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

public class NetController_PVP_Friend_Participant_Family : NetController_PVP_Friend_Family
{
	#region MonoBeheivour
	/// <summary>
	/// Binds the same handlers as the family controller while enabled; OnDisable must unbind
	/// exactly this set.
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

	#region MatchingServer
	/// <summary>
	/// Accepts the existing family match under the shared match ID instead of requesting a new one,
	/// with 10 seconds for the registration reply. Res_MS_Match calls this again on a non-complete
	/// code, so retries re-send the accept.
	/// </summary>
	public override void Req_MS_Match()
	{
		Singleton<MatchingServerClient>.Instance.Req_AcceptFriendMatch(_battleSceneManager.info.matchID, BattleType.PVP_FamilyBattle);

		_ResetTimeOutTimer(() =>
		{
			_CancelMatch(NetControllerBase.NetErrorType.MS_REGISTER_FAIL);
		}, 10f);
	}
	#endregion

	/// <summary>
	/// Overrides the family cancel without calling it, so no WAS cancel request is sent. Non-NONE
	/// types show the Net_Error_ popup, then the timer, CEO and match state are shut down.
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
