namespace DefsShop
{
	/// <summary>
	/// Sent as the type1 of a purchase limit. The wild card shop is also looked up by its product
	/// type, DefsReward.RewardType.WILD_CARD (5), so the two must stay equal.
	/// </summary>
	public enum SHOP_LIMIT_ID
	{
		NONE = 0,
		BOX_SHOP = 1,
		WILD_CARD_SHOP = 5,
	}
}
