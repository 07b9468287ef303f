/*
 * Lists the selectable languages and, after a restart confirmation, sends the choice to the
 * server, stores it locally and restarts the game.
 */
using MAFIA;

public class LanguageSelectPopup : PopupBase
{
    public GridBase languageSelectGrid;

    private LOCAL_MAFIA_LANGUAGE _selectedObject = LOCAL_MAFIA_LANGUAGE.None;

    public override void OnOpenEnter(object data, System.Action callback)
    {
        // The open callback runs before the grid is filled.
        callback();

        languageSelectGrid.ClearChilds();

        var dataList = new System.Collections.Generic.List<LOCAL_MAFIA_LANGUAGE>();
        // Adds the LOCAL_MAFIA_LANGUAGE values 0 through 8 as nine cells.
        for (int i = 0, size = 9; i < size; ++i)
        {
            dataList.Add((LOCAL_MAFIA_LANGUAGE)i);
        }
        languageSelectGrid.AddCells(dataList);
    }

    public override void OnOpenEnd()
    {
    }

    public void SelectLanguage(LOCAL_MAFIA_LANGUAGE selectedLanguage)
    {
        // The stored value defaults to -1 when unset, so any choice counts as a change; choosing
        // the current language does nothing.
        if ((int)selectedLanguage != MafiaPlayerPrefs.GetInt("LocalLanguageType", -1))
        {
            _selectedObject = selectedLanguage;

            var message = Localization.Get("Label_Restart_Info_Desc");
            PopupManager.Open<InfoPopup>(new InfoPopupData(DefsEnum.InfoPopupType.YES_NO, message, _OnSuccess), onClose: _OnClose);
        }
    }

    private void _OnSuccess()
    {
        if (_selectedObject == LOCAL_MAFIA_LANGUAGE.None)
        {
            return;
        }

        WAS_CHANGE_LANGUAGE change_language = new WAS_CHANGE_LANGUAGE();
        // Only Korean is sent as "ko"; every other choice is sent as "en".
        change_language.reqData.language = _selectedObject.Equals(LOCAL_MAFIA_LANGUAGE.Korean) ? "ko" : "en";
        change_language.resWasDataSuccessFn += delegate (WASPacketBase _packet)
        {
            // Saved only after the server accepts the change, so a failed request keeps the old
            // setting.
            MafiaPlayerPrefs.SetInt("LocalLanguageType", (int)_selectedObject);
            // 리시작
            Singleton<CEO>.Instance.RestartSimple();
        };
        change_language.Send();
    }

    private void _OnClose(PopupBase value)
    {
    }
}
