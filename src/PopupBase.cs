/*
 * Runs an NGUI popup's open and close sequence and reports each stage through EventMessenger
 * broadcasts that carry popupBaseData. Awake primes the open and close tweeners. StartOpen plays
 * the open tweens and, after the longest one's duration, sets Opened and broadcasts POPUP_OPEN.
 * StartClose works only after that point: it plays the close tweens, then clears the flags and
 * broadcasts POPUP_END. PopupData holds the id, payload and end callbacks. SequentialOpenPopupData
 * wraps either a PopupData or a notification, together with a CheckOpen predicate.
 */
using System;
using UnityEngine;
using Singleton;
using Debug = MafiaDebug.Debug;

[RequireComponent(typeof(UIPanel))]
public class PopupBase : MonoBehaviour
{
    public UITweener[] tweenOpen = null;
    public UITweener[] tweenClose = null;

    public BackProcessType AndroidBackType;

    [HideInInspector] public UIPanel panel = null;
    public PopupData popupBaseData = null;

    public bool AlwaysTop = false;
    public bool IgnoreDepthAlign = false;
    public bool onlyOne = false;


    protected GAME_ZONE_TYPE _prevZone;


    [HideInInspector] public bool IsHide = false;
    [HideInInspector] public bool IsClosing = false; // 팝업이 닫히는 중 나를 닫겠다는 명령이 반복해서 들어오는걸 방지
    [HideInInspector] public bool Opened = false;


    /// <summary>
    /// The callback runs before _InitZone, so it still sees the old _prevZone. Overrides that skip
    /// the base call never set _prevZone.
    /// </summary>
    public virtual void OnOpenEnter(object data, Action callback)
    {
        callback();
        _InitZone();
    }

    /// <summary>
    /// When the scene manager's previous zone is a cash shop zone, the cash shop is skipped and the
    /// last common zone is used instead. If that is None, it falls back to Lobby. For example,
    /// arriving from the cash shop with no common zone recorded gives Lobby.
    /// </summary>
    protected void _InitZone()
    {
        if (Singleton<mfSceneManager>.Instance.IsCashShopZone(Singleton<mfSceneManager>.Instance.prevZone))
        {
            GAME_ZONE_TYPE last_zone = Singleton<mfSceneManager>.Instance.GetLastCommonZone();
            if (last_zone != GAME_ZONE_TYPE.None)
            {
                _prevZone = last_zone;
            }
            else
            {
                _prevZone = GAME_ZONE_TYPE.Lobby;
            }
        }
        else
        {
            _prevZone = Singleton<mfSceneManager>.Instance.prevZone;
        }

    }

    public virtual void OnOpenEnd()
    {

    }
    public virtual void OnCloseEnter()
    {

    }
    public virtual void OnCloseEnd()
    {

    }

    //강제 닫힘 like back key event
    public virtual void OnClose()
    {

    }

    //close another popups request like back key event
    public virtual void OnCloseAnother(string id)
    {

    }

    public virtual void OnUpdateData(object data)
    {

    }

    public virtual void OnHide()
    {
        IsHide = true;
    }
    public virtual void OnUnHide()
    {
        IsHide = false;
    }

    public virtual void OnBack()
    {

    }

    public virtual void OnEventCustomBackBtn()
    {

    }

    /// <summary>
    /// Copies only the two callbacks, so the id, uid and payload stay unchanged. Both popupBaseData
    /// and data must be non-null.
    /// </summary>
    public void OnRefreshCallBack( PopupData data )
    {
        popupBaseData.callbackOpenEnd = data.callbackOpenEnd;
        popupBaseData.callbackCloseEnd = data.callbackCloseEnd;
    }

    protected virtual void Awake()
    {

        panel = GetComponent<UIPanel>();

        if (panel == null)
            Debug.LogErrorFormat( "Cant find Panel : {0}" , gameObject.name );

        // Tweens are activated but disabled and reset, so nothing plays until StartOpen or
        // StartClose enables them. Both arrays must be non-null, while null entries inside them
        // are skipped.
        for (int i = 0; i < tweenOpen.Length; i++)
        {
            if (tweenOpen[i] == null)
                continue;

            tweenOpen[i].gameObject.SetActive( true );
            tweenOpen[i].enabled = false;
            tweenOpen[i].ignoreTimeScale = true;
            tweenOpen[i].ResetToBeginning();
        }

        for (int i = 0; i < tweenClose.Length; i++)
        {
            if (tweenClose[i] == null)
                continue;

            tweenClose[i].gameObject.SetActive( true );
            tweenClose[i].enabled = false;
            tweenClose[i].ignoreTimeScale = true;
            tweenClose[i].ResetToBeginning();
        }
    }

    public void StartOpen()
    {
        // maxDuration starts at -1 so that even a zero-length tween is counted. maxTweenIndex only
        // records whether any tween exists. With durations 0.3 and 0.5, completion is scheduled
        // after 0.5.
        var maxTweenIndex = -1;
        var maxDuration = -1f;

        for (int i = 0; i < tweenOpen.Length; i++)
        {
            if (tweenOpen[i] == null)
                continue;

            tweenOpen[i].enabled = true;
            tweenOpen[i].ResetToBeginning();
            tweenOpen[i].PlayForward();

            if (maxDuration < tweenOpen[i].duration)
            {
                maxDuration = tweenOpen[i].duration;
                maxTweenIndex = i;
            }
        }

        // Stops and rewinds any close tween, so a close interrupted by reopening does not keep
        // playing.
        for (int i = 0; i < tweenClose.Length; i++)
        {
            if (tweenClose[i] == null)
                continue;

            tweenClose[i].enabled = false;
            tweenClose[i].ResetToBeginning();
        }

        if (maxTweenIndex >= 0)
        {
            // Cancels a pending close completion, so it cannot fire after the reopen and broadcast
            // POPUP_END.
            CancelInvoke( "StartOpenTween" );
            CancelInvoke( "StartCloseTween" );
            Invoke( "StartOpenTween" , maxDuration );
        }
        else
        {
            CancelInvoke( "StartOpenTween" );
            CancelInvoke( "StartCloseTween" );

            // With no open tweens, completion runs immediately, so Opened is already true when
            // StartOpen returns.
            StartOpenTween();
        }
    }

    public void StartClose()
    {
        // A close requested before the open completes, or outside play mode, does nothing and
        // leaves IsClosing unchanged.
        if (!Opened || !Application.isPlaying)
            return;

        IsClosing = true;

        var maxTweenIndex = -1;
        var maxDuration = -1f;

        for (int i = 0; i < tweenClose.Length; i++)
        {
            if (tweenClose[i] == null)
                continue;

            tweenClose[i].enabled = true;
            tweenClose[i].ResetToBeginning();
            tweenClose[i].PlayForward();

            if (maxDuration < tweenClose[i].duration)
            {
                maxDuration = tweenClose[i].duration;
                maxTweenIndex = i;
            }
        }

        if (maxTweenIndex >= 0)
        {
            // CancelInvoke with no arguments cancels every pending Invoke on this component,
            // including a pending StartOpenTween.
            CancelInvoke();
            Invoke( "StartCloseTween" , maxDuration );
        }
        else
        {
            CancelInvoke();
            StartCloseTween();
        }
    }

    void StartOpenTween()
    {
        _OpenTweenEnd();
    }

    void StartCloseTween()
    {
        _CloseTweenEnd();
    }

    void _OpenTweenEnd()
    {
        // Opened is set before the broadcast, so listeners see the popup as open.
        Opened = true;

        EventMessenger<PopupData>.Broadcast( "POPUP_OPEN" , popupBaseData );
    }

    void _CloseTweenEnd()
    {
        // Flags are cleared before the broadcast, so listeners see the popup as closed.
        Opened = false;
        IsClosing = false;

        EventMessenger<PopupData>.Broadcast( "POPUP_END" , popupBaseData );
    }

    /// <summary>
    /// Changes no tweens or flags; it only broadcasts a close request for listeners to handle.
    /// </summary>
    public virtual void Close()
    {
        EventMessenger<PopupData>.Broadcast( "POPUP_CLOSE" , popupBaseData );
    }

    public void Hide()
    {
        EventMessenger<PopupData>.Broadcast( "POPUPMGR_HIDE" , popupBaseData );
    }
}

public class PopupData
{
    /// <summary>
    /// 팝업 식별과 열림/닫힘 완료 콜백을 함께 전달한다.
    /// </summary>
    public bool autoControlled = false;///팝업매니저에게 완전히 제어를 맡기는지 여부
    public int uid = 0;
    public string id = "";
    public object data = null;
    public System.Action<PopupBase> callbackOpenEnd = null;
    public System.Action<PopupBase> callbackCloseEnd = null;

    public PopupData( bool auto, int uid, string id, object data, System.Action<PopupBase> callbackOpen = null, System.Action<PopupBase> callbackClose = null )
    {
        autoControlled = auto;
        this.uid = uid;
        this.id = id;
        this.data = data;
        this.callbackOpenEnd = callbackOpen;
        this.callbackCloseEnd = callbackClose;
    }
}

public class SequentialOpenPopupData
{
    public Func<bool> CheckOpen;
    public PopupData popupData;
    public NotificationProductsData notificationData;

    /// <summary>
    /// Set by the constructor used. It decides which of popupData and notificationData OpenPopup
    /// reads; the other one is null.
    /// </summary>
    private bool _isNotification;

    public SequentialOpenPopupData( Func<bool> check_open, PopupData popup_data )
    {
        _isNotification = false;
        CheckOpen = check_open;
        popupData = popup_data;
        notificationData = null;
    }

    public SequentialOpenPopupData( Func<bool> check_open, NotificationProductsData popup_data )
    {
        _isNotification = true;
        CheckOpen = check_open;
        popupData = null;
        notificationData = popup_data;
    }

    /// <summary>
    /// CheckOpen is not consulted here.
    /// </summary>
    public void OpenPopup( Action callbackClose )
    {
        if (_isNotification)
        {
            Singleton<NotificationManager>.Instance.PushNotification( notificationData, callbackClose );
        }
        else
        {
            // Replaces any existing close callback and discards the PopupBase argument.
            // callbackClose must be non-null because it is invoked directly.
            popupData.callbackCloseEnd = (x) =>
            {
                callbackClose();
            };

            PopupManager.Open( popupData );
        }
    }
}
