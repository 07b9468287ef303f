/*
 * Carries a product, its reward row and a slide-in delay to FamilyShopCell, where a negative delay
 * means no animation; FamilyShopWildCardData holds stock, rarity and unit price for wild-card gun
 * selection.
 */
using UnityEngine;

public class FamilyShopCellData
{
	public MasterData.WASObject_FamilyShopProduct productInfo;
	public MasterData.MasterRewardTable rewardInfo;
	public float delay;

	public FamilyShopCellData(
		MasterData.WASObject_FamilyShopProduct product,
		MasterData.MasterRewardTable reward,
		float d)
	{
		productInfo = product;
		rewardInfo = reward;
		delay = d;
	}
}

public class FamilyShopWildCardData
{
	public uint wildCardCount;
	public uint rarity;
	public uint price;

	public FamilyShopWildCardData(uint c, uint r, uint p)
	{
		wildCardCount = c;
		rarity = r;
		price = p;
	}
}
