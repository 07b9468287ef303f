// Stands in for unity-webview's WebViewObject: keeps what it is given; no page is loaded or shown.
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    public delegate void Callback(string msg);

    private Callback onJS;
    private Callback onError;
    private Callback onLoaded;
    private string url;
    private bool visibility;
    private int marginLeft;
    private int marginTop;
    private int marginRight;
    private int marginBottom;

    public void Init(Callback cb, bool transparent, string ua, Callback err, Callback ld, bool enableWKWebView)
    {
        onJS = cb;
        onError = err;
        onLoaded = ld;
    }

    public void LoadURL(string url)
    {
        this.url = url;
    }

    public void SetVisibility(bool v)
    {
        visibility = v;
    }

    public void SetMargins(int left, int top, int right, int bottom)
    {
        marginLeft = left;
        marginTop = top;
        marginRight = right;
        marginBottom = bottom;
    }

    /// <summary>
    /// No page is ever loaded, so there is no history to go back in.
    /// </summary>
    public bool CanGoBack()
    {
        return false;
    }

    public void GoBack()
    {
    }
}
