/*
 * On enable, uses the value returned by the cash shop manager's indicator time check as the
 * selector index for the shop badge.
 */
using UnityEngine;

public class ShopIndicator : MonoBehaviour
{
    public ObjectSelector objectSelector;

    void OnEnable()
    {
        _UpdatePackage();
    }

    private void _UpdatePackage()
    {
        uint cashShopIndicatorTime = Singleton.Singleton<CashShopManager>.Instance.CheckShopIndicatorTime();
        objectSelector.Select((int)cashShopIndicatorTime);
    }
}
