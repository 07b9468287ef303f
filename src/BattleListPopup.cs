/*
 * Opens the battle list: the money bar switches to back-currency mode with the adventure title,
 * back returns to the lobby, the list is initialized, and the scene loading object is hidden one
 * frame later by a coroutine.
 */
using System.Collections;
using UnityEngine;

public class BattleListPopup : PopupBase
{
    public BattleList battleList;

    private Coroutine _closeLoadingPage;

    public override void OnOpenEnter(object data, System.Action callback)
    {
        PopupManager.UpdateData<MoneyBarPopup>(new MoneyBarPopupData(MoneyBarType.BackCurrency, Localization.Get("LABEL_ADVENTURE")));
        RadioStation.OnPopupBack.Add(new BackButtonData(popupBaseData.id, OnBackButton));
        base.OnOpenEnter(data, callback);

        battleList.InitBattleList();

        // A pending hide from an earlier opening is stopped so only one runs.
        if (null != _closeLoadingPage)
        {
            StopCoroutine(_closeLoadingPage);
        }
        _closeLoadingPage = StartCoroutine(_DisableLoadingObject());
    }

    private IEnumerator _DisableLoadingObject()
    {
        // Waits one frame after list initialization before hiding the loading object.
        yield return null;
        Singleton<mfSceneManager>.Instance.EnableLoadingObject(false);
    }

    private void OnBackButton()
    {
        Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.Lobby);
    }
}
