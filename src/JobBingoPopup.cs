/*
 * Shows the job bingo board. With no data it builds the board from local user state; with a bingo
 * row array it shows those rows and then refreshes from local state a second later.
 */
using UnityEngine;
using MafiaPacket;
using Singleton;

public class JobBingoPopup : PopupBase {
	public BingoBoard board;
	public void OnDisable ()
	{
		// Cancels a pending refresh so it cannot run after the popup closes.
		CancelInvoke("RefreshBingoboard"); 
	}
	
	public override void OnOpenEnter (object data, System.Action callback)
	{
		if(data == null)
		{
			board.Init(Singleton<LocalUserData>.Instance.bingo);	
		}
		else
		{
			board.UpdateBingoBoard((MasterData.WASObject_BingoRow[])data);
			Invoke("RefreshBingoboard", 1f);
		}
		base.OnOpenEnter (data, callback);
	}

	private void RefreshBingoboard()
	{
		board.RefreshBingoBoard(Singleton<LocalUserData>.Instance.bingo);
	}

}
