/*
 * Fills four grade-styled labels describing one reward: name, type name, grade and amount. Rewards
 * flagged by DefsReward.IsNoGradeAndType hide the grade and type labels, though their text is
 * still set.
 */
using UnityEngine;

public class GachaRewardInfo : MonoBehaviour 
{
	public GunLabelGrade labelGradeGrade;
	public GunLabelGrade labelGradeCount;
	public GunLabelGrade labelRewardName;
	public GunLabelGrade labelRewardTypeName;

	public void UpdateReward(MasterData.MasterRewardTable masterReward, MasterData.BaseReward reward)
	{
		bool noGrade = DefsReward.IsNoGradeAndType(masterReward);

		labelGradeGrade.gameObject.SetActive(!noGrade);
		labelRewardTypeName.gameObject.SetActive(!noGrade);

		labelRewardName.SetGrade(masterReward.RewardGrade, masterReward.GetRewardName());
		labelRewardTypeName.SetGrade(masterReward.RewardGrade, masterReward.GetRewardTypeName());
		labelGradeGrade.SetGrade(masterReward.RewardGrade, Localization.Get(string.Format("Label_Reward_Grade_{0}", masterReward.RewardGrade)));

		// Season pass amounts read as a day count; every other amount reads as x plus the amount
		// with group separators, e.g. x1,200.
		if(DefsReward.RewardType.SEASON_PASS == reward.RewardType)
		{
			labelGradeCount.SetGrade(masterReward.RewardGrade, Localization.Format("CODE_DAY_VALUE", reward.amount));
		}
		else
		{
			labelGradeCount.SetGrade(masterReward.RewardGrade, string.Format("x{0:N0}", reward.amount));
		}
	}
}
