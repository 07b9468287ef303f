/*
 * Shows a package's bonus amount in a localized label and hides the object when the bonus is zero.
 */
using UnityEngine;

public class CashShopPackageBonus : MonoBehaviour {

  public UILabel labelBonus;

  public void UpdateBonus(uint bonus)
  {
    labelBonus.text = Localization.Format( "Label_Cash_Shop_Package_Bonus_String", bonus );
    gameObject.SetActive(bonus != 0);
  }
}
