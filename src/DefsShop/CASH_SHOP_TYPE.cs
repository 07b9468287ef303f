namespace DefsShop
{
	/// <summary>
	/// Parsed by name from ShopObjectName and PackageTab; GACHA, the default, marks a tab not parsed yet.
	/// </summary>
	public enum CASH_SHOP_TYPE
	{
		GACHA = 0,
		UnDefined,
		master_shop_box,
		master_shop_gem,
		master_shop_gold,
		master_shop_package1,
		master_shop_package2,
		master_shop_package3,
		master_shop_wildcard,
	}
}
