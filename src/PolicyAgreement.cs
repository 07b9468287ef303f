using System;
using UnityEngine;

/// <summary>
/// The purchase policy line of a shop tab, taken from that tab's shop row; hidden when the row has
/// no policy text.
/// </summary>
public class PolicyAgreement : MonoBehaviour
{
	public UILabel labelPolicyAgreement;

	MasterData.MasterShopInfo _shopInfo;

	public void Init(DefsShop.CASH_SHOP_TYPE tabType)
	{
		_shopInfo = Array.Find(MasterTable.Instance.master_shop, x => x.ShopType == tabType);

		bool hasPolicy = _shopInfo != null && !string.IsNullOrEmpty(_shopInfo.PolicyAgreementDesc);
		gameObject.SetActive(hasPolicy);

		if (hasPolicy)
			labelPolicyAgreement.text = Localization.Get(_shopInfo.PolicyAgreementDesc);
	}

	public void OnShowPolicyAgreement()
	{
		if (_shopInfo == null || string.IsNullOrEmpty(_shopInfo.PolicyAgreementUrl))
			return;

		Application.OpenURL(_shopInfo.PolicyAgreementUrl);
	}
}
