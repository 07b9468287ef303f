/*
 * Fills an in-progress challenge panel with the win count, up to three loss markers and the reward
 * box for the current win count. It then wires the button to enter the challenge zone.
 */
using UnityEngine;

public class ChallengeInProgressStatus : ChallengeModeStatus
{
    public InboxRewardGrid rewardGrid;
	public UILabel labelWin;
    public GameObject[] looses;

    public override void UpdateUI(MasterData.WASObject_ChellengeInfo info)
    {
		cut = info;

        if ( null != info )
        {
		// "N0" gives whole numbers with group separators, for example 1234 becomes "1,234" under a
		// culture that uses commas.
		labelWin.text = info.win.ToString("N0");

		// A loss count of 1 to 3 lights that many markers; 0 or any higher count turns all three
		// off. looses must hold at least three entries.
		switch(info.lose)
		{
		case 1:
			looses[0].SetActive(true);
			looses[1].SetActive(false);
			looses[2].SetActive(false);
			break;
			
		case 2:
			looses[0].SetActive(true);
			looses[1].SetActive(true);
			looses[2].SetActive(false);
			break;
			
		case 3:
			looses[0].SetActive(true);
			looses[1].SetActive(true);
			looses[2].SetActive(true);
			break;
		default:
			looses[0].SetActive(false);
			looses[1].SetActive(false);
			looses[2].SetActive(false);
			break;
		}
		
            // The reward row is keyed by the current win count. If the row exists but its box is
            // missing, the grid keeps its previous contents.
            MasterData.MasterChallengeReward reward = MasterTable.Instance.GetMasterChallengeReward(info.reward_id, info.win );
			if( null != reward )
			{
                MasterData.MasterChallengeRewardBox rewardInfo = MasterTable.Instance.GetMasterChallengeRewardBox(reward.RewardBoxID);
                if( null != rewardInfo )
                {
                    rewardGrid.UpdateUI(
                        rewardInfo.RewardGunCount,
                        rewardInfo.Gem,
                        rewardInfo.Gold,
                        rewardInfo.DM,
                        rewardInfo.Exp,
                        rewardInfo.Fame);
                }
			}
			else
			{
                rewardGrid.UpdateUI(0, 0, 0, 0, 0, 0);
            }
        }

		// The button is wired even when info is null; clicking it then does nothing.
		clickButton.isEnabled = true;
		// Clearing first keeps repeated UpdateUI calls from stacking handlers.
		clickButton.onClick.Clear();
		clickButton.onClick.Add(new EventDelegate(_OnEnterChallenge));
    }

	private void _OnEnterChallenge()
	{
        if (null != cut)
        {
			Singleton.Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.ChallengeMode, null, cut.challenge_idx);
		}
	}
}
