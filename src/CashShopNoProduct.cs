/*
 * Shows the empty-shop placeholder, picking a default or a package variant from one selector, and
 * can show a tip with the shop description.
 */
using UnityEngine;

public class CashShopNoProduct : MonoBehaviour
{
  public ObjectSelector noProductSelector;
  public GameObject objectTip;
  public UILabel labelShopDesc;

  /// <summary>
  /// These values are the indices passed to Select, so their order must match the selector's
  /// children.
  /// </summary>
  enum NoProductSelector
  {
    Default,
    Package,
  };

  public void ShowPackageNoProduct(bool show)
  {
    this.noProductSelector.gameObject.SetActive(show);
    if (show)
      this.noProductSelector.Select((int)NoProductSelector.Package);
  }

  public void ShowDefaultNoProduct(bool show, string localMsg)
  {
    this.noProductSelector.gameObject.SetActive(show);
    if (show)
    {
      GameObject defaultNoProduct = this.noProductSelector.Select((int)NoProductSelector.Default);
      var defaultLabel = defaultNoProduct.GetComponent<UILabel>();

      // A missing label is only logged. An empty message key keeps the label's current text.
      if (defaultLabel == null)
        MafiaDebug.Debug.LogError("Can't find UILabel in Default No Product");
      else if (!string.IsNullOrEmpty(localMsg))
        defaultLabel.text = Localization.Get(localMsg);
    }
  }

  public void SetTipEnable(bool enable)
  {
    objectTip.SetActive(enable);
  }

  public void SetShopDesc(string desc)
  {
    // An empty description leaves the tip as it was; it does not hide it.
    if(!string.IsNullOrEmpty(desc))
    {
      SetTipEnable(true);
      this.labelShopDesc.text = desc;
    }
  }
}
