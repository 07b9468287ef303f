/*
 * Shows a price with the icon for its currency type.
 */
using UnityEngine;

public class MafiaCurrency : MonoBehaviour
{
	public UISprite spriteCurrency;
	public UILabel labelCurrency;
	[HideInInspector] public string spriteGem = "Cash_Ico";
	[HideInInspector] public string spriteGold = "Money_Ico";
	[HideInInspector] public string spriteDM = "BlackMoney_Ico";
	[HideInInspector] public string spriteWon = "Won_Ico";
	[HideInInspector] public string spriteDollar = "Dollar_Ico";

	public void SetPrice(DefsShop.CURRENCY_TYPE type, uint price)
	{
		// N0 drops decimals and adds culture group separators, for example 1234567 becomes
		// "1,234,567" under an English culture.
		labelCurrency.text = price.ToString("N0");
		// A currency type not listed here changes only the number and leaves the previous icon in
		// place.
		switch(type)
		{
			case DefsShop.CURRENCY_TYPE.PRICE_TYPE_GEM:
				spriteCurrency.spriteName = spriteGem;
				break;
			case DefsShop.CURRENCY_TYPE.PRICE_TYPE_GOLD:
				spriteCurrency.spriteName = spriteGold;
				break;
			case DefsShop.CURRENCY_TYPE.PRICE_TYPE_DM:
				spriteCurrency.spriteName = spriteDM;
				break;
			case DefsShop.CURRENCY_TYPE.PRICE_TYPE_KRW:
				spriteCurrency.spriteName = spriteWon;
				break;
			case DefsShop.CURRENCY_TYPE.PRICE_TYPE_USD:
				spriteCurrency.spriteName = spriteDollar;
				break;
		}
	}
}
