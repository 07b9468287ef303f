/*
 * Fills the sponsor box info view. It builds and animates the box model, sets the name, difficulty
 * text and grade background from the box ID and index, then shows one reward card per entry in the
 * sponsor reward table.
 */
using UnityEngine;

public class SponsorBoxInfo : BaseBoxInfo 
{
	public UILabel			labelDifficulty;
	public SpriteGradeArray	spriteGradeNameBack;
	public PrefabRewardCard[]	prefabRewardCardList;

	#region BaseBoxInfo implementation
	public override void UpdateBox (DefsBox.BaseBoxObject sponsorBox)
	{
		boxMaker.Instance.CreateGachaBox(sponsorBox);
		boxMaker.Instance.LoadedBox.PlayAppear();

		labelBoxName.text = RewardUIManager.GetRewardName(DefsReward.RewardType.SPONSOR_BOX, sponsorBox.ID);
		// The localization key uses ID minus one, so ID 3 reads the key ending in _2.
		labelDifficulty.text = Localization.Get(string.Format("Label_Gacha_Box_SponsorBox_{0}", sponsorBox.ID-1));
		spriteGradeNameBack.SetGrade(RewardUIManager.GetGachaBoxUIGrade(DefsReward.RewardUIType.SponsorBox, sponsorBox.BoxIndex));

		MasterData.MasterSponsorReward masterInfo = MasterTable.Instance.GetMasterSponsorReward( sponsorBox.ID );
		// All cards are hidden first so slots beyond the table's reward count stay off; the table
		// must not hold more rewards than there are cards.
		for(int i=0; i<prefabRewardCardList.Length; ++i)
		{
			prefabRewardCardList[i].gameObject.SetActive(false);
		}

		var enumerator = masterInfo.GetRewardEnumerator();
		int index = 0;
		while(enumerator.MoveNext())
		{
			prefabRewardCardList[index].gameObject.SetActive(true);
			prefabRewardCardList[index].Instance.SetReward(enumerator.Current as MasterData.BaseReward);
			++index;
		}
	}
	#endregion
}
