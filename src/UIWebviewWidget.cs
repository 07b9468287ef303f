/*
 * Shows a native web view fitted to this NGUI widget's on-screen rectangle. LoadUrl finds or adds
 * a WebViewObject and initializes it with two callbacks. It then loads the page, makes it visible,
 * and sets the margins from the widget's world corners as projected through the popup manager's UI
 * camera. Margins are scaled from current screen pixels to the stored original screen size.
 * Disabling the widget destroys the WebViewObject component, so the next LoadUrl has to find or
 * add one again.
 */
using System;
using Singleton;
using UnityEngine;
using Debug = MafiaDebug.Debug;

public class UIWebviewWidget : UIWidget
{
    /// <summary>
    /// Invoked from the first callback passed to Init, alongside the per-call onPageFinished from
    /// the later callback.
    /// </summary>
    public Action onLoadedCallback = null;
	
    WebViewObject _webview = null;
    
    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        // Only the component is destroyed and the field cleared; afterwards CanGoBack returns
        // false and OnBack does nothing.
        DestoryWebView();
    }

    void DestoryWebView()
    {
        if (_webview == null)
        {
            return;
        }

        Destroy(_webview);
        _webview = null;
    }
    
    /////////////////////////////////
    // Callbacks
    /////////////////////////////////

    public bool CanGoBack()
    {
        if (_webview == null || _webview.CanGoBack() == false)
        {
            return false;
        }

        return true;
    }

    public void OnBack()
    {
        if (_webview == null || _webview.CanGoBack() == false)
        {
            return;
        }

        _webview.GoBack();
    }
    
    public void LoadUrl(string url, Action onPageFinished = null)
    {
        // A WebViewObject already under this widget is reused, but Init, LoadURL and the margin
        // update still run on it each call.
        _webview = GetComponentInChildren<WebViewObject>();

        if (_webview == null)
        {
            Debug.Log("[WebView]", "LoadUrl AddComponent WebViewObject");

            _webview = gameObject.AddComponent(typeof(WebViewObject)) as WebViewObject;
        }

        if (_webview == null)
        {
            Debug.Log("[WebView]", "LoadUrl _webview is null");
            return;
        }
		
        Debug.Log("[WebView]", "LoadUrl _webview Start initialize");
		
        _webview.Init(msg => {
            Debug.Log("[WebView]", "LoadUrl _webview initialized");
            if (onLoadedCallback != null)
            {
                onLoadedCallback();
            }
        },
            false,
            "Mozilla/5.0 (iPhone; CPU iPhone OS 7_1_2 like Mac OS X) AppleWebKit/537.51.2 (KHTML, like Gecko) Version/7.0 Mobile/11D257 Safari/9537.53",
            null,
            msg => {
                Debug.Log("[WebView]", "LoadUrl _webview onPageFinished");
                if (onPageFinished != null)
                {
                    onPageFinished();
                }
            },
            false);				

        _webview.LoadURL(url);
        _webview.SetVisibility(true);
		
        _UpdateWebviewInsets();
    }

    void _UpdateWebviewInsets()
    {
        Debug.Log("[WebView]", "_UpdateWebviewInsets called");
		
        if (_webview == null)
        {
            Debug.Log("[WebView]", "_UpdateWebviewInsets _webview is null");
            return;
        }
		
        var camera = Singleton.Singleton<CEO>.Instance.popupManager.uiRenderCamera;

        if (camera == null)
        {
            Debug.Log("[WebView]", "_UpdateWebviewInsets camera is null");
            return;
        }
        
        var uirt = NGUITools.FindInParents<UIRoot>(gameObject);
        
        int originalSizeX = Mathf.FloorToInt(Singleton.Singleton<CEO>.Instance.OriginalScreenSize.x);
        int originalSizeY = Mathf.FloorToInt(Singleton.Singleton<CEO>.Instance.OriginalScreenSize.y);	
		
        Debug.Log("[WebView]", string.Format("OriginalSizeX : {0}, OriginalSizeY : {1}", Singleton.Singleton<CEO>.Instance.OriginalScreenSize.x, Singleton.Singleton<CEO>.Instance.OriginalScreenSize.y));

        // NGUI orders worldCorners bottom-left at index 0 and top-right at index 2, so min and max
        // are the lower-left and upper-right screen points, with y counted up from the bottom.
        Vector3 min = camera.WorldToScreenPoint(worldCorners[0]);
        Vector3 max = camera.WorldToScreenPoint(worldCorners[2]);
		
        Debug.Log("[WebView]", string.Format("screen width : {0}, screen height : {1}", Screen.width, Screen.height));
		
        // Converts current screen pixels to original-size pixels; a 540-wide screen against an
        // original width of 1080 gives w = 2.
        float w = originalSizeX / (float)Screen.width;
        float h = originalSizeY / (float)Screen.height;

        Debug.Log("[WebView]", string.Format("width scale : {0}, height scale : {1}", w, h));
		
        // Each edge is clamped inside the original size, with right held at or above left and
        // bottom at or below top, so opposite margins never overlap.
        int left = Mathf.Clamp(Mathf.FloorToInt(min.x * w), 0, originalSizeX);
        int right = Mathf.Clamp(Mathf.FloorToInt(max.x * w), left, originalSizeX);
        int top = Mathf.Clamp(Mathf.FloorToInt(max.y * h), 0, originalSizeY);
        int bottom = Mathf.Clamp(Mathf.FloorToInt(min.y * h), 0, top);

        // Margins go in left, top, right, bottom order, and top is measured down from the upper
        // edge, hence the subtraction. Example: original 1080x1920, screen 540x960, corners
        // (50,100) and (490,860) give 100, 200, 100, 200.
        _webview.SetMargins(left, originalSizeY - top, originalSizeX - right, bottom);
    }
}
