/*
 * Fills the star box info view from the local user's league: box model and name, league name, and
 * gem and card rewards from that league's star box reward table. Guarantee rows show only when
 * their counts are nonzero, and the specify label appears when either row is shown. A missing
 * table entry shows a warning popup with the league ID instead.
 */
using UnityEngine;
using Singleton;

public class StarBoxInfo : BaseBoxInfo 
{
	public UILabel		labelLeagueName;
	public PrefabRewardCard	prefabGemReward;
	public PrefabRewardCard	prefabGunReward;
	public UILabel		labelSpecify;
	public GameObject	objectGuaranteeRare;
	public GameObject	objectGuaranteeEpic;
	public UILabel		labelGuaranteeRare;
	public UILabel		labelGuaranteeEpic;

	#region BaseBoxInfo implementation
	public override void UpdateBox (DefsBox.BaseBoxObject baseBox)
	{
		boxMaker.Instance.CreateGachaBox(baseBox);
		boxMaker.Instance.LoadedBox.PlayAppear();

		labelBoxName.text = Localization.Get("Label_Gacha_Box_StarBox_0");
		labelLeagueName.text = Singleton<LocalUserData>.Instance.league.MasterLeague.LocalLeagueName;

		MasterData.MasterLeagueStarBoxReward rewardInfo = MasterTable.Instance.GetMasterLeagueStarBoxReward( Singleton<LocalUserData>.Instance.league.league_master_id );
		if(rewardInfo != null)
		{
			prefabGemReward.Instance.SetReward(DefsReward.RewardType.GEM, 0, rewardInfo.RewardGem);
			prefabGunReward.Instance.SetReward(DefsReward.RewardType.CARD, 6, rewardInfo.RewardGunCount);

			objectGuaranteeRare.SetActive(rewardInfo.GuaranteeRareGunCount != 0);
			labelGuaranteeRare.text = string.Format("x {0:N0}", rewardInfo.GuaranteeRareGunCount);

			objectGuaranteeEpic.SetActive(rewardInfo.GuaranteeEpicGunCount != 0);
			labelGuaranteeEpic.text = string.Format("x {0:N0}", rewardInfo.GuaranteeEpicGunCount);

			// This reads activeSelf values that were just set above, so it must stay after both
			// guarantee rows.
			labelSpecify.gameObject.SetActive( objectGuaranteeEpic.gameObject.activeSelf || objectGuaranteeRare.gameObject.activeSelf );
		}
		else
		{
			SimpleInfoPopup.ShowSimpleInfo( string.Format("Error - StarBoxInfo : {0}", Singleton<LocalUserData>.Instance.league.league_master_id), SimpleInfoPopupData.SimpleInfoType.Warning );
		}
	}
	#endregion
}
