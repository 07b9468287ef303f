/*
 * Lists package cards for one shop type: UpdatePage records the type and rebuilds the grid. While
 * enabled, the page also rebuilds on every shop package update broadcast, using the last recorded
 * type.
 */
using UnityEngine;
using DefsShop;

using MasterData;
using DefsEnum;
using Singleton;

public class CashShopPage_Package : CashShopPage_Base
{
	public GridBase gridPackage;

	private CASH_SHOP_TYPE _currentShopType;

	private void OnEnable()
	{
		noProduct.SetTipEnable(false);
		// Subscribed only while enabled; OnDisable removes the handler so a hidden page does not
		// rebuild.
		RadioStation.OnShopPackageUpdate += _UpdatePackage;
	}

	private void OnDisable()
	{
		RadioStation.OnShopPackageUpdate -= _UpdatePackage;
	}

	public override void UpdatePage(MasterShopInfo shopInfo)
	{
		_currentShopType = shopInfo.ShopType;
		_UpdatePackage();
	}

	private void _UpdatePackage()
	{
		MasterShopPackageBase[] packageMasterInfo = Singleton<CashShopManager>.Instance.GetMasterPackageInfoByShopType(_currentShopType);

		noProduct.ShowPackageNoProduct(packageMasterInfo.Length == 0);

		// The grid is cleared and refilled on each update rather than patched in place.
		gridPackage.ClearChilds();
		gridPackage.AddCells<MasterShopPackageBase>(packageMasterInfo);
	}

	private void _UpdateGridPosition()
	{
		gridPackage.ResetPosition();
	}
}
