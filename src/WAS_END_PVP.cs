/*
 * Sends the END_PVP request with _retryCount set to 3, and on success pushes the local win count
 * to the platform leaderboard tied to the Total_Win master entry.
 */
using UnityEngine;
using MafiaDebug;
using Debug = MafiaDebug.Debug;

public class WAS_END_PVP : WASPacketBase 
{
	public REQ_END_PVP reqData = new REQ_END_PVP ();

	public WAS_END_PVP()
		: base()
	{
	}

	override public void Init()
	{
		_retryCount = 3;
		reqData.api_id = WASPacket.WASAPI.END_PVP;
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
		// Uses += so each call adds one more handler; if no Total_Win row exists, the handler only
		// logs an error and sends no score, and the upload callback only logs the outcome.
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
