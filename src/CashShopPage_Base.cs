/*
 * Base for shop pages; UpdatePage does nothing until a subclass overrides it.
 */
using UnityEngine;
using DefsShop;
using MasterData;

public class CashShopPage_Base : MonoBehaviour
{
	public CashShopNoProduct noProduct;

	public virtual void UpdatePage(MasterShopInfo shopInfo)
	{
	}
}
