/*
 * Shows details for one accessory by passing the CharacterAccessoryEquipData the popup was opened
 * with to accessoryInfo.
 */
using System;
using UnityEngine;

public class CharacterAccessoryInfoPopup : PopupBase
{

    public CharacterAccessoryInfo accessoryInfo;
    #region BaseMethod

    public override void OnOpenEnter(object data, Action callback)
    {
        base.OnOpenEnter(data, callback);
        CharacterAccessoryEquipData equipData = data as CharacterAccessoryEquipData;
        accessoryInfo.UpdateAccessory(equipData);
    }

    #endregion
}
