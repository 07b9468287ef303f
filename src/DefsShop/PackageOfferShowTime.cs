/*
 * Package offer show-time kinds; None is 0, and Always through SeasonPass are 1 to 4.
 */
namespace DefsShop
{
	public enum PackageOfferShowTime
	{
		None = 0,
		Always,
		CanBuy,
		Popuped,
		SeasonPass,
	}
}
