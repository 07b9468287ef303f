/*
 * Shows a black screen whose label is the localized text for the string key passed as data, or
 * empty when the key is null or empty.
 */
using UnityEngine;
using MafiaPacket;
using MAFIA;

public class BlackScreenPopup : PopupBase
{
    public UILabel Label;

    public override void OnOpenEnter(object data, System.Action callback)
    {
        // Any data type other than string or null makes this cast throw.
        string daManager = (string)data;
        if (!string.IsNullOrEmpty(daManager))
        {
            Label.text = Localization.Get(daManager);
        }
        else
        {
            Label.text = string.Empty;
        }

        Opened = true;
        base.OnOpenEnter(data, callback);
    }
}
