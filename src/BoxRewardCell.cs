/*
 * Shows one box reward in a grid cell: the icon from the master reward table, looked up by two
 * type values, and an amount label. When the lookup fails, the cell shows the default texture and
 * "Invalid Reward", and logs an error.
 */
using MafiaDebug;
using Singleton;

public class BoxRewardCell : GridCellBase
{
	public UITexture rewardIcon;

	public UILabel labelAmount;

	protected override void UpdateCellData(object data)
	{
		BoxRewardCellData boxRewardCellData = data as BoxRewardCellData;
		// Data of any other type is ignored, and the cell keeps its current contents.
		if (boxRewardCellData != null)
		{
			MasterData.MasterRewardTable masterRewardInfo = MasterTable.Instance.GetMasterRewardInfo(boxRewardCellData.type1, boxRewardCellData.type2);
			if (masterRewardInfo == null)
			{
				this.rewardIcon.mainTexture = Singleton<ResourceManager>.Instance.GetDefaultTexture();
				if (this.labelAmount != null)
				{
					this.labelAmount.text = "Invalid Reward";
				}
				Debug.LogErrorFormat("Invalid reward Info - Type1:{0} Type2:{1} Amount:{2}", new object[]
				{
					boxRewardCellData.type1,
					boxRewardCellData.type2,
					boxRewardCellData.amount
				});
				return;
			}
			this.rewardIcon.mainTexture = masterRewardInfo.GetRewardIcon();
			if (this.labelAmount != null)
			{
				// A zero amount hides the label. Otherwise 1500, for example, is formatted as
				// 1,500 and placed in the Code_Multiply_Value text.
				if (0u < boxRewardCellData.amount)
				{
					this.labelAmount.gameObject.SetActive(true);
					this.labelAmount.text = Localization.Format("Code_Multiply_Value", new object[]
					{
						boxRewardCellData.amount.ToString("N0")
					});
				}
				else
				{
					this.labelAmount.gameObject.SetActive(false);
				}
			}
		}
	}
}
