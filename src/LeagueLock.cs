/*
 * Shows itself only when the given league exists and is still locked for the player, and returns
 * that same locked state. It fills the league name and icon when those widgets are assigned.
 */
using UnityEngine;
using MasterData;
using Singleton;

public class LeagueLock : MonoBehaviour
{
	public UILabel labelLeague;
	public UISprite spriteLeague;

	public bool SetLock(uint leagueID)
	{
		MasterLeagueInfo lockLeagueInfo = MasterTable.Instance.GetMasterLeagueInfo(leagueID);
		if (lockLeagueInfo == null)
		{
			gameObject.SetActive(false);
			return false;
		}

		if (labelLeague != null)
		{
			labelLeague.text = lockLeagueInfo.LocalLeagueNameNoColor;
		}

		if (spriteLeague != null)
		{
			spriteLeague.spriteName = lockLeagueInfo.Icon;
		}

		bool isLock = !Singleton<LocalUserData>.Instance.CheckLeagueUnlock(leagueID);
		gameObject.SetActive(isLock);
		return isLock;
	}
}
