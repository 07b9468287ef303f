/*
 * When the popup finishes opening, it requests the FAQ address and loads it into the webview, or
 * closes itself on error; back presses are passed to the webview.
 */
using UnityEngine;

public class FAQPopup : PopupBase
{
    public UIWebviewWidget webview;
    
    public override void OnOpenEnd()
    {
        Singleton.Singleton<PelvedexRequestManager>.Instance.RequestFAQPopupUrl(result =>
        {
            if (result.IsError)
            {
                Close();
                return;
            }

            webview.LoadUrl(result.GetURL);
        });
    }
 
    public override void OnCloseEnter()
    {
    }

    public override void OnCloseEnd()
    {
    }

    public override void OnBack()
    {
        webview.OnBack();
    }
}
