/*
 * Opens the gun parts popup on either its enhance page or its inventory page. The caller passes
 * data built by Inventory() or Enhance(). OnOpenEnter keeps it, and OnOpenEnd selects page 1 for
 * enhance or 0 for inventory. Without such data, the selector stays as it was.
 */
using UnityEngine;

public class GunPartsPopupOpenData {
	public bool isEnhance;

	public static GunPartsPopupOpenData Inventory() {
		return new GunPartsPopupOpenData () { isEnhance = false };
	}

	public static GunPartsPopupOpenData Enhance() {
		return new GunPartsPopupOpenData () { isEnhance = true } ;
	}
}

public class GunPartsPopup : PopupBase
{
	public ObjectSelector enhanceOrInventorySelector;

	static int GunPartsEnhance = 1;
	static int GunPartsInventory = 0;

	GunPartsPopupOpenData popupData;

	public override void OnOpenEnter (object data, System.Action callback)
	{
		popupData = data as GunPartsPopupOpenData;
		base.OnOpenEnter (data, callback);
	}

	public override void OnOpenEnd ()
	{
		if (popupData != null) {
			enhanceOrInventorySelector.Select (popupData.isEnhance ? GunPartsEnhance : GunPartsInventory);
		}
		
		base.OnOpenEnd ();
	}
}
