/*
 * Shows a simple info popup with the localized text for localString in the configured infoType.
 */
using UnityEngine;

public class SimpleInfo : MonoBehaviour {

    public SimpleInfoPopupData.SimpleInfoType infoType;
    public string localString;

    public void ShowInfo()
    {
        SimpleInfoPopup.ShowSimpleInfo(Localization.Get(localString), infoType);
    }
}
