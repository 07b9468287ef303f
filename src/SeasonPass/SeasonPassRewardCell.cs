/*
 * Fills one season-pass reward grid cell from a reward record. The day label is always set. Days
 * that pass the shop manager's date check get a dimmed texture and selector state 0, and other
 * days show the gem amount at full opacity with selector state 1.
 */
using UnityEngine;
using Singleton;

namespace SeasonPass
{
	public class SeasonPassRewardCell : GridCellBase 
	{
		public UILabel labelDay;
		public UILabel labelCount;
		public UITexture	textureReward;
		public ObjectSelector	selectorGetReward;

		#region implemented abstract members of GridCellBase
		protected override void UpdateCellData (object data)
		{
			var info = data as MasterData.WASObject_SeasonPassReward;
			labelDay.text = Localization.Format ("CODE_DAY_VALUE", info.day);

			if (Singleton<CashShopManager>.Instance.CheckSeasonPassGetRewardDate (info.day)) {
				// A zero season_pass_get_reward picks the first label, and any other value picks
				// the second.
				if (info.season_pass_get_reward == 0) {
					labelCount.text = Localization.Get ("Label_reward_pass");
				} else {
					labelCount.text = Localization.Get ("Label_reward_get");
				}

				textureReward.alpha = 0.5f;
				selectorGetReward.Select(0);
			} else {
				labelCount.text = Singleton<GlobalValue>.Instance.season_pass_reward_gem.ToString ("N0");
				textureReward.alpha = 1f;
				selectorGetReward.Select (1);
			}
		}		
		#endregion
	}

}
