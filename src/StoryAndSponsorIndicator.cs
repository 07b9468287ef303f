/*
 * Sets two markers on enable. The red dot shows when an enabled check finds an openable story box
 * or a sponsor reward; the new marker shows for the sponsor league.
 */
using UnityEngine;
using Singleton;

public class StoryAndSponsorIndicator : BaseIndicator
{
    public bool CheckStory = false;
    public bool CheckSponsor = false;

	public uint SponsorLeagueUnlockLeagueID = 7;

    void OnEnable()
    {
		_UpdateRedDot();
		_UpdateNew();
    }

	void _UpdateRedDot()
	{
		bool canOpen = false;
		if(CheckStory)
		{
			// Once canOpen is true, the || skips the sponsor check.
			canOpen = canOpen || CheckStoryBox();
		}
		
		if(CheckSponsor)
		{
			canOpen = canOpen || CheckSponsorBox();
		}

		redDotIndicator.SetActive( canOpen );
	}

	void _UpdateNew()
	{
		newIndicator.SetActive(CheckSponsorLeague());
	}

	private bool CheckStoryBox()
    {
		return Singleton<ScenarioManager>.Instance.CheckStoryBoxOpen();
    }

    private bool CheckSponsorBox()
    {
        return Singleton<LocalUserData>.Instance.HasSponsorReward();
    }

	private bool CheckSponsorLeague()
	{
		// The new marker needs CheckFirstOpen to pass and the highest league reached to be at
		// least SponsorLeagueUnlockLeagueID, which defaults to 7.
		if(!SponsorBattleOpenUI.CheckFirstOpen())
			return false;

		LocalUserData localUserData = Singleton<LocalUserData>.Instance;
		if(localUserData.user_highest_league_master_id < SponsorLeagueUnlockLeagueID)
			return false;

		return true;
	}

}
