/*
 * Offers two packages side by side. The base class draws the first package, and a second one is
 * fetched from the shop manager by the first package's PackageGroup and drawn into the _2 widgets.
 * Each side has its own buy and reward-info buttons, and both buy through the base _BuyPackage, so
 * both are gated by the state derived from the first package alone.
 */
using UnityEngine;
using MasterData;
using DefsShop;
using Singleton;

public class CashShopPackageInfo_Select : CashShopPackageInfo
{
	/// <summary>
	/// Group title and subtitle come from the first package's record, not the second.
	/// </summary>
	public UILabel labelMainTitle;
	public UILabel labelSubTitle;

	public UILabel labelPackageName_2;
	public GameObject limitedOffer_2;
	public LabelGradeArray labelPrice_2;

	// new product info
	public UILabel titleLabelProductInfo1_2;
	public UILabel titleLabelProductInfo2_2;
	public UILabel titleLabelProductInfo3_2;
	public UILabel mainLabelProductInfo1_2;
	public UILabel mainLabelProductInfo2_2;
	public UILabel mainLabelProductInfo3_2;
	public UILabel subLabelProductInfo1_2;
	public UILabel subLabelProductInfo2_2;
	public UILabel subLabelProductInfo3_2;

	public UITexture texture1_2;
	public UITexture texture2_2;
	public UITexture texture3_2;
	public UISprite sprite1_2;
	public UISprite sprite2_2;
	public UISprite sprite3_2;
	public CashShopPackageBonus packageBonus_2;

	/// <summary>
	/// Second package, looked up by group; null until UpdateProductInfo runs.
	/// </summary>
	protected MasterShopPackageBase _masterPackageData2 = null;

	/// <summary>
	/// Order matters: the base call sets _masterPackageData, whose PackageGroup the lookup needs.
	/// </summary>
	public override void UpdateProductInfo(MasterShopPackageBase masterPackageBase, bool isPopuped = false)
	{
		base.UpdateProductInfo(masterPackageBase, isPopuped);

		_masterPackageData2 = Singleton<CashShopManager>.Instance.GetMasterShopPackage(_masterPackageData.PackageGroup);

		_UpdatePackageInfo2();
	}

	/// <summary>
	/// Mirrors the base redraw for the second package, but draws no limit counter, timer or state
	/// for it.
	/// </summary>
	protected void _UpdatePackageInfo2()
	{
		if (labelMainTitle != null)
		{
			labelMainTitle.text = Localization.Get(_masterPackageData.Local_PackageGroupTitle);
		}
		if (labelSubTitle != null)
		{
			labelSubTitle.text = Localization.Get(_masterPackageData.Local_PackageGroupSubTitle);
		}

		if (labelPackageName_2 != null)
		{
			labelPackageName_2.text = _masterPackageData2.LocalizedName;
		}

		if (limitedOffer_2 != null)
		{
			limitedOffer_2.SetActive(_masterPackageData2.IsLimitedOffer);
		}

		UnityEngine.Purchasing.Product product = Singleton<StoreManager>.Instance.GetProductInfoByProductName(_masterPackageData2.ProductName);
		if (labelPrice_2 != null)
		{
			labelPrice_2.SetLabel(DefsShopClass.GetLocalizedPackagePrice(_masterPackageData2, product), 0u);
		}

		if (titleLabelProductInfo1_2 != null)
			titleLabelProductInfo1_2.text = Localization.Get(_masterPackageData2.Local_TitleItemInfo_1);
		if (titleLabelProductInfo2_2 != null)
			titleLabelProductInfo2_2.text = Localization.Get(_masterPackageData2.Local_TitleItemInfo_2);
		if (titleLabelProductInfo3_2 != null)
			titleLabelProductInfo3_2.text = Localization.Get(_masterPackageData2.Local_TitleItemInfo_3);

		if (mainLabelProductInfo1_2 != null)
			mainLabelProductInfo1_2.text = Localization.Get(_masterPackageData2.Local_MainItemInfo_1);
		if (mainLabelProductInfo2_2 != null)
			mainLabelProductInfo2_2.text = Localization.Get(_masterPackageData2.Local_MainItemInfo_2);
		if (mainLabelProductInfo3_2 != null)
			mainLabelProductInfo3_2.text = Localization.Get(_masterPackageData2.Local_MainItemInfo_3);

		if (subLabelProductInfo1_2 != null)
			subLabelProductInfo1_2.text = Localization.Get(_masterPackageData2.Local_SubItemInfo_1);
		if (subLabelProductInfo2_2 != null)
			subLabelProductInfo2_2.text = Localization.Get(_masterPackageData2.Local_SubItemInfo_2);
		if (subLabelProductInfo3_2 != null)
			subLabelProductInfo3_2.text = Localization.Get(_masterPackageData2.Local_SubItemInfo_3);

		if (texture1_2 != null)
		{
			texture1_2.mainTexture = Singleton<ResourceManager>.Instance.LoadAsset<Texture>(_masterPackageData2.TextureAssetBundle, _masterPackageData2.Texture1, LoadedAssetType.DontMind);
		}
		if (texture2_2 != null)
		{
			texture2_2.mainTexture = Singleton<ResourceManager>.Instance.LoadAsset<Texture>(_masterPackageData2.TextureAssetBundle, _masterPackageData2.Texture2, LoadedAssetType.DontMind);
		}
		if (texture3_2 != null)
		{
			texture3_2.mainTexture = Singleton<ResourceManager>.Instance.LoadAsset<Texture>(_masterPackageData2.TextureAssetBundle, _masterPackageData2.Texture3, LoadedAssetType.DontMind);
		}

		if (sprite1_2 != null)
			sprite1_2.spriteName = _masterPackageData2.Sprite1;
		if (sprite2_2 != null)
			sprite2_2.spriteName = _masterPackageData2.Sprite2;
		if (sprite3_2 != null)
			sprite3_2.spriteName = _masterPackageData2.Sprite3;

		if (packageBonus_2 != null)
		{
			packageBonus_2.UpdateBonus(_masterPackageData2.BonusValue);
		}
	}

	/// <summary>
	/// Both buy buttons call _BuyPackage directly, so the base OnClickPackage redirect for grouped
	/// packages does not apply here.
	/// </summary>
	public void OnClickPackage1()
	{
		_BuyPackage(_masterPackageData);
	}

	public void OnClickPackage2()
	{
		_BuyPackage(_masterPackageData2);
	}

	/// <summary>
	/// Each info button opens the reward popup for its own side's package.
	/// </summary>
	public void OnClickPackageRewardInfo1()
	{
		PopupManager.Open<PackageRewardInfoPopup>(_masterPackageData);
	}

	public void OnClickPackageRewardInfo2()
	{
		PopupManager.Open<PackageRewardInfoPopup>(_masterPackageData2);
	}
}
