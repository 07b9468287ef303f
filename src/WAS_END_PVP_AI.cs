/*
 * Sends the END_PVP_AI request with a _retryCount of 3; its success handler reads the Total_Win
 * leaderboard entry and reports user_win, cast to long, to the platform.
 */
using UnityEngine;
using MafiaDebug;
using Debug = MafiaDebug.Debug;

public class WAS_END_PVP_AI : WASPacketBase
{
	public REQ_END_PVP_AI reqData = new REQ_END_PVP_AI ();

	public WAS_END_PVP_AI()
		: base()
	{
	}

	override public void Init()
	{
		_retryCount = 3;
		reqData.api_id = WASPacket.WASAPI.END_PVP_AI;
		InitReqDataUserInfo (reqData);
	}

	override public void Send(bool loadingIndicator = true)
	{
		requestData = reqData;

		base.Send (loadingIndicator);
	}

	override public void Recv()
	{
		base.Recv ();

		EraseMe ();
	}

	public override void SetDefaultWasDataSuccessFunction ()
	{
		// Appends with += rather than assigning, so repeated calls stack handlers; a missing
		// Total_Win entry yields only an error log, and the upload callback only logs success or
		// failure.
		resWasDataSuccessFn += (_packet) => {
			MasterData.MasterLeaderboard leaderboadTable = MasterTable.Instance.GetMasterLeaderboard("Total_Win");
			if(leaderboadTable != null) {
				Singleton.Singleton<PlatformManager>.Instance.UpdateLeaderboardScore(leaderboadTable.LeaderBoardID, (long)Singleton.Singleton<LocalUserData>.Instance.user_win, (success)=>{
					if( success )
						Debug.Log("[Achievement]", "Leaderboard Update Success");
					else
						Debug.Log("[Achievement]", "Leaderboard Update Fail");
				});
			} else {
				Debug.LogError("LeaderBoard Total_Win is null");
			}
		};
	}
}
