/*
 * Input for BuyFamilyShopItemPopup: the product to show and a callback run after each successful
 * purchase to refresh the shop list.
 */
using System;

public class BuyFamilyShopItemPopupData
{
	public MasterData.WASObject_FamilyShopProduct productInfo;
	public Action forceUpdateShopList;

	public BuyFamilyShopItemPopupData(MasterData.WASObject_FamilyShopProduct info, Action updateCallback)
	{
		productInfo = info;
		forceUpdateShopList = updateCallback;
	}
}
