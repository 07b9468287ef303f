/*
 * Hides the count label on every update, whatever shop type is passed.
 */
using UnityEngine;

public class ShopTabIndicator : MonoBehaviour
{
    public UILabel labelCount;

    public void UpdateShopTabIndicator( DefsShop.CASH_SHOP_TYPE shopType )
    {
        labelCount.gameObject.SetActive( false );
    }
}
