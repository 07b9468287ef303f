/*
 * Shows one reward as a card with icon, amount, grade background, name and an optional effect.
 * InstanciateRewardCard creates the card under a pivot and shifts its panel depths past the
 * enclosing panel. The SetReward overloads all lead to the uint version, which looks the reward up
 * in the master table and shows or hides parts by reward type. SetGrayScale relies on the label
 * list gathered at creation.
 */
using UnityEngine;

public class RewardCard : MonoBehaviour 
{
	public UITexture rewardIcon;
	public UILabel labelAmount;
	public TextureGradeArray gradeBack;
	public UILabel labelRewardName;
	public GameObject objectEffectPivot;
	public ObjectSelector effectSelector;

	[HideInInspector]
	private UIDisableLabel[] disableLabels;

	public static RewardCard InstanciateRewardCard(RewardCard prefab, Transform pivotTarget)
	{
		RewardCard retVal = PluginUtil.Instantiate(prefab, pivotTarget);
		UIPanel parent = NGUITools.FindInParents<UIPanel>(pivotTarget.parent.gameObject);

		{
			UIPanel[] createdCardPanels = retVal.GetComponentsInChildren<UIPanel>();
			// SetGrayScale reads this array, so cards should be created through this method before
			// it is called.
			retVal.disableLabels = retVal.GetComponentsInChildren<UIDisableLabel>();
			foreach(UIPanel panel in createdCardPanels)
			{
				// Adding the parent panel's depth keeps the card's own panels drawing above the
				// panel it sits in; e.g. child depth 2 under parent depth 10 becomes 12.
				panel.depth += parent.depth;
			}
		}
		return retVal;
	}

	void Awake()
	{
		if(objectEffectPivot != null)
		{
			objectEffectPivot.SetActive(false);
		}
	}

	public void SetReward(DefsReward.RewardType type1, uint type2, uint amount)
	{
		SetReward((uint)type1, type2, amount);
	}

	public void SetReward(uint type1, uint type2, uint amount)
	{
		MasterData.MasterRewardTable rewardInfo = MasterTable.Instance.GetMasterRewardInfo(type1, type2);
		if( rewardInfo == null )
		{
			rewardIcon.mainTexture = ResourceManager.Instance.GetDefaultTexture();
			if(labelAmount != null)
				labelAmount.text = "Invalid Reward";
			
			MafiaDebug.Debug.LogErrorFormat("Invalid reward Info - Type1:{0} Type2:{1} Amount:{2}", type1, type2, amount);
		}
		else
		{
			rewardIcon.mainTexture = rewardInfo.GetRewardIcon();

			// Prefab-type rewards hide the grade background and amount, and choose an effect by
			// grade instead.
			if( (uint)DefsReward.RewardType.PREFAB == type1 )
			{
				if(null != gradeBack)
				{
					gradeBack.gameObject.SetActive(false);
				}

				if(labelAmount != null)
				{
					labelAmount.gameObject.SetActive(false);
				}

				if(effectSelector != null)
				{
					// Grades map to zero-based selector slots, so grade 1 selects slot 0.
					effectSelector.Select((int)rewardInfo.RewardGrade-1);
				}
			}
			else
			{
				if(null != gradeBack)
				{
					gradeBack.gameObject.SetActive(true);
					gradeBack.SetGrade(rewardInfo.RewardGrade);
				}

				if(labelAmount != null)
				{
					// A zero amount hides the multiplier label instead of showing x0.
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
			}

			if(labelRewardName != null)
			{
				labelRewardName.text = rewardInfo.GetRewardName();
			}
		}
	}

	public void SetReward(MasterData.BaseReward reward)
	{
		SetReward(reward.type1, reward.type2, reward.amount);
	}

	public void SetGrayScale(bool grayScale)
	{
		if(grayScale == true)
		{
			rewardIcon.SetGrayScale(true);

			if (null != gradeBack)
				gradeBack.Texture.SetGrayScale(true);

			for(int i=0, loop=disableLabels.Length; i<loop; ++i)
			{
				disableLabels[i].SetDisable(true);
			}
		}
		else
		{
			rewardIcon.SetGrayScale(false);

			if (null != gradeBack)
				gradeBack.Texture.SetGrayScale(false);

			for(int i=0, loop=disableLabels.Length; i<loop; ++i)
			{
				disableLabels[i].SetDisable(false);
			}
		}
	}

	public void ShowEffect()
	{
		if(objectEffectPivot != null)
		{
			objectEffectPivot.SetActive(true);
		}
	}
}
