/*
 * The grid is cleared first, so opening without a package shows an empty list and leaves the name
 * label as it was. Otherwise each package item row becomes one BaseReward of its two types and
 * amount, and the rewards are added to the grid in the order the table returns them.
 */
using System;
using System.Collections.Generic;
using MasterData;

/// <summary>
/// Lists every reward a package gives, from the package's detail item rows.
/// </summary>
public class PackageRewardInfoPopup : PopupBase
{
	public UILabel labelPackageName;
	public GridBase gridReward;

	public override void OnOpenEnter(object data, Action callback)
	{
		_UpdateRewardInfo(data as MasterShopPackageBase);

		base.OnOpenEnter(data, callback);
	}

	void _UpdateRewardInfo(MasterShopPackageBase package)
	{
		gridReward.ClearChilds();

		if (package == null)
			return;

		labelPackageName.text = package.LocalizedName;

		MasterShopPackageItem[] items = MasterTable.Instance.GetMasterShopPackageItemForPackageRewardInfo(package.ItemId);
		List<BaseReward> rewards = new List<BaseReward>();
		for (int i = 0; i < items.Length; ++i)
		{
			rewards.Add(new BaseReward(items[i].Type1, items[i].Type2, items[i].Amount));
		}

		gridReward.AddCells(rewards);
	}
}
