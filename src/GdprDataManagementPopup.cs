/*
 * Data-management popup whose selector switches between views. It shows index 0 on open and on
 * back, and index 1 after choosing not to collect data. The other buttons open an external page,
 * restart the game or close.
 */
using Singleton;
using UnityEngine;

public class GdprDataManagementPopup : PopupBase
{
    public ObjectSelector gdprSelector;

    public override void OnOpenEnter(object data, System.Action callback)
    {
        base.OnOpenEnter(data, callback);
        gdprSelector.Select(0);
    }

    public override void OnEventCustomBackBtn()
    {
        // Back returns to view 0 instead of closing, does nothing at view 0, and never calls the
        // base handler.
        if (gdprSelector.SelectedIndex != 0)
        {
            gdprSelector.Select(0);
        }
    }

    public void OnDontCollectMyData()
    {
        gdprSelector.Select(1);
    }

    public void OnDeleteMyData()
    {
        Application.OpenURL("http://www.publisher.example/en-us/opt-out/index.html");
    }

    public void OnDeleteMyData_Restart()
    {
        Singleton<CEO>.Instance.RestartGame();
    }

    public void OnDeleteMyData_Cancel()
    {
        Close();
    }
}
