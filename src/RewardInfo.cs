/*
 * Shows a reward's icon, amount and name from the master reward table. When the type pair has no
 * entry, it shows the default texture and an invalid-reward text and logs an error.
 */
using UnityEngine;

public class RewardInfo : MonoBehaviour 
{
	public UITexture rewardIcon;
	public UILabel labelAmount;
	public UILabel labelRewardName;

	public void SetReward(uint type1, uint type2, uint amount)
	{
		MasterData.MasterRewardTable rewardInfo = MasterTable.Instance.GetMasterRewardInfo(type1, type2);
		if( rewardInfo == null )
		{
			rewardIcon.mainTexture = ResourceManager.Instance.GetDefaultTexture();
			if(labelAmount != null)
				labelAmount.text = "Invalid Reward";

			if(labelRewardName != null)
			{
				labelRewardName.text = "Invalid Reward";
			}
			
			MafiaDebug.Debug.LogErrorFormat("Invalid reward Info - Type1:{0} Type2:{1} Amount:{2}", type1, type2, amount);
		}
		else
		{
			rewardIcon.mainTexture = rewardInfo.GetRewardIcon();

			if(labelAmount != null)
			{
				// A zero amount hides the amount label, and positive amounts use thousands
				// separators in the localized multiplier format.
				if(0 < amount)
				{
					labelAmount.gameObject.SetActive(true);
					labelAmount.text = Localization.Format("Code_Multiply_Value", amount.ToString("N0"));
				}
				else
				{
					labelAmount.gameObject.SetActive(false);
				}
			}

			if(labelRewardName != null)
			{
				labelRewardName.text = rewardInfo.GetRewardName();
			}

		}
	}
}
