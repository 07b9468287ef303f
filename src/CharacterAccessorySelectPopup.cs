/*
 * Fills the accessory selection grid from the CharacterAccessoryEquipData the popup was opened
 * with, and keeps that data in _popupData.
 */
using System;
using UnityEngine;

public class CharacterAccessorySelectPopup : PopupBase
{
    public CharacterAccessorySelectGrid accessoryGrid;

    private CharacterAccessoryEquipData _popupData;

    #region BaseMethod

    public override void OnOpenEnter(object data, Action callback)
    {
        base.OnOpenEnter(data, callback);
        _popupData = data as CharacterAccessoryEquipData;
        accessoryGrid.UpdateAccessoryList(_popupData);
    }

    #endregion
}
