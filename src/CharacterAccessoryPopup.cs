/*
 * Sets up the accessory screen on open. The money bar switches to the back-currency layout with no
 * title, and the back button is registered to return to the lobby zone.
 */
using System;

public class CharacterAccessoryPopup : PopupBase
{

    #region BaseMethod

    public override void OnOpenEnter(object data, Action callback)
    {
        base.OnOpenEnter(data, callback);
        _InitBack();
    }

    #endregion

    #region Methods

    void _InitBack()
    {
        PopupManager.UpdateData<MoneyBarPopup>(new MoneyBarPopupData(MoneyBarType.BackCurrency, null), null);
        RadioStation.OnPopupBack.Add(new BackButtonData(popupBaseData.id, OnBack));
    }

    void OnBack()
    {
        Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.Lobby);
    }

    #endregion
}
