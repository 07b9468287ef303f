/*
 * Queues popup notifications and keyed custom actions, and shows them one at a time from a
 * coroutine started in Awake. PushNotification filters by tutorial state, skips data already
 * queued (by Equals) unless it is a Products offer, and re-sorts the queue by
 * NotificationPopupType value; ReserveNotification holds data until PushReservedNotification
 * pushes it. Every 0.1 s of real time the launcher shows the next notification or, if none is
 * queued and no popup is open, runs the next custom action. _ShowNotification sets
 * _notificationStopCustom and CallBackNotiPopup clears it; SetNotificationStop pauses both kinds.
 */
using System.Linq;

/// <summary>
/// Equality and hash use only customKey, so the queue's Contains treats two entries with the same
/// key as one, whatever their callbacks.
/// </summary>
public class CustomNotificationData
{
    public string customKey;
    public System.Action customCallback;

    public CustomNotificationData(string key, System.Action callBack)
    {
        customKey = key;
        customCallback = callBack;
    }

    public override bool Equals(object obj)
    {
        var converted = obj as CustomNotificationData;
        if (converted == null)
            return false;

        return customKey.Equals(converted.customKey);
    }

    public override int GetHashCode()
    {
        return customKey.GetHashCode();
    }
}

/// <summary>
/// Singleton화 된 NotificationManager
/// 원하는 타이밍과 순서를 맞추어 Contents를 실행한다.
/// </summary>
public class NotificationManager : Singleton.Singleton<NotificationManager>
{
    #region VARIABLE

    /// <summary>
    /// Pending popups, kept sorted by type; PushNotification and RemoveNotificationDataFromQueue
    /// replace it with a new queue rather than editing it in place.
    /// </summary>
    private System.Collections.Generic.Queue<NotificationData> notificationQueue = new System.Collections.Generic.Queue<NotificationData>();

    /// <summary>
    /// 예약한 Notification
    /// </summary>
    private System.Collections.Generic.Queue<NotificationData> notificationReserveQueue = new System.Collections.Generic.Queue<NotificationData>();

    /// <summary>
    /// Custom 순서
    /// </summary>
    private System.Collections.Generic.Queue<CustomNotificationData> customNotificationLikeThings = new System.Collections.Generic.Queue<CustomNotificationData>();

    /// <summary>
    /// Notification Finish CallBack
    /// </summary>
    private System.Action _callBack;

    /// <summary>
    /// Contents 중단 유무 (Tutorial 등에서 사용)
    /// </summary>
    [UnityEngine.SerializeField]
    private bool _notificationStop = false;

    /// <summary>
    /// Contents 중단 유무 (Notification 등에서 사용)
    /// </summary>
    [UnityEngine.SerializeField]
    private bool _notificationStopCustom = false;

    /// <summary>
    /// Tutorials that block custom actions from being queued while they are uncleared but
    /// available.
    /// </summary>
    [UnityEngine.SerializeField]
    private TutorialID[] _checkTutorialList;
    #endregion

    private void Awake()
    {
        // coroutine 출범
        StartCoroutine(NotificationLauncher());
    }

    public bool HasNotification
    {
        get { return notificationQueue.Count > 0; }
    }

    /// <summary>
    /// Loops forever; while stopped it yields every frame, otherwise it handles at most one item
    /// per 0.1 s tick, using real time so time scale does not slow it.
    /// </summary>
    private System.Collections.IEnumerator NotificationLauncher()
    {
        while (true)
        {
            if (!_notificationStop)
            {
                // notification이 있으면
                if (notificationQueue.Count > 0)
                {
                    // Notifications take priority; the custom branch below is reached only when
                    // this queue is empty.
                    _ShowNotification(notificationQueue.Dequeue());
                }
                else if (customNotificationLikeThings.Count > 0 && !_notificationStopCustom)
                {
                    // Custom actions also wait while _notificationStopCustom is set, i.e. between
                    // _ShowNotification and CallBackNotiPopup.
                    var notiData = customNotificationLikeThings.Dequeue();
                    if (notiData != null)
                    {
                        notiData.customCallback();
                    }
                }
                yield return new UnityEngine.WaitForSecondsRealtime(0.1f);
            }
            else
            {
                yield return null;
            }
        }
    }

    private bool _IsCustomNotificationPushable()
    {
        // With no tutorial active, custom actions are always accepted; during one, they are
        // refused until the character/car tutorial is cleared and while any listed uncleared
        // tutorial is available.
        if (Singleton.Singleton<TutorialManager>.Instance.TutorialActive)
        {
            // 캐릭터, 차량 튜토리얼은 혼자 돌아간다.
            if (Singleton.Singleton<TutorialManager>.Instance.GetState(TutorialID.CHARACTER_CAR) != TutorialState.CLEAR)
                return false;

            // 레벨딜 등의 상황에서 노티가 나가면 튜토리얼 시작되는 이슈 (예. 140)
            if (_checkTutorialList != null)
            {
                for (int i = 0; i < _checkTutorialList.Length; ++i)
                {
                    if (Singleton.Singleton<TutorialManager>.Instance.GetState(_checkTutorialList[i]) == TutorialState.CLEAR)
                        continue;

                    if (Singleton.Singleton<TutorialManager>.Instance.CheckAvailable(_checkTutorialList[i]))
                    {
                        return false;
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// During an active tutorial where CheckAvailableForced is true, only LeagueStart and LevelUp
    /// notifications are accepted.
    /// </summary>
    private bool _IsNotificationPushable(NotificationPopupType type)
    {
        // 세팅된 튜토리얼에서는 Notification block (리그 시작, 레벨업 제외)
        if (Singleton.Singleton<TutorialManager>.Instance.TutorialActive &&
            Singleton.Singleton<TutorialManager>.Instance.CheckAvailableForced() &&
            type != NotificationPopupType.LeagueStart &&
            type != NotificationPopupType.LevelUp)
            return false;

        return true;
    }

    #region PUBLIC_FUNCTION
    /// <summary>
    /// notification을 push한다.
    /// </summary>
    /// <param name="data"></param>
    public void PushNotification(NotificationData data, System.Action callBack = null)
    {
        // A null data skips filtering and queuing but still replaces the finish callback below.
        if (data != null && !_IsNotificationPushable(data.notificationType))
            return;

        if (data != null)
        {
            if (data.notificationType == NotificationPopupType.Products || !notificationQueue.Contains(data))
            {
                notificationQueue.Enqueue(data);
            }

            // OrderBy is a stable sort, so items of one type keep their push order; e.g. types
            // pushed as 3, 1, 3 end up as 1, 3, 3 with the two 3s in their original order.
            notificationQueue = new System.Collections.Generic.Queue<NotificationData>(
                notificationQueue.OrderBy(
                    x =>
                        (int)x.notificationType
                )
            );
        }

        // Only one finish callback is kept: each push overwrites it, including pushes from
        // PushReservedNotification, which pass null.
        _callBack = callBack;
    }

    public void ReserveNotification(NotificationData data)
    {
        notificationReserveQueue.Enqueue(data);
    }

    public void PushReservedNotification()
    {
        while (notificationReserveQueue.Count > 0)
            PushNotification(notificationReserveQueue.Dequeue());
    }

    public void PushCustomThings(string customKey, System.Action customThings, System.Action failCallback = null)
    {
        if (!_IsCustomNotificationPushable())
        {
            if (failCallback != null)
                failCallback();

            return;
        }

        var newData = new CustomNotificationData(customKey, customThings);

        // A key already waiting in the queue is ignored; once it is dequeued, the same key can be
        // pushed again.
        if (customNotificationLikeThings.Contains(newData))
            return;

        customNotificationLikeThings.Enqueue(newData);
    }
    #endregion

    #region PRIVATE_FUNCTION
    /// <summary>
    /// 실제 Notification Popup을 띄우는 함수
    /// </summary>
    /// <param name="data"></param>
    private void _ShowNotification(NotificationData data)
    {
        _notificationStopCustom = true;
        Singleton.Singleton<CEO>.Instance.ShowLoadingIndicator(true);

        // CallBackNotiPopup is handed to PopupManager as the callback, and it is what clears
        // _notificationStopCustom again.
        PopupManager.UpdateData<NotificationPopup>(data, CallBackNotiPopup);
    }

    public void CallBackNotiPopup(PopupBase popupBase)
    {
        if (_callBack != null)
            _callBack();

        RadioStation.DoCurrencyAnimation();

        _notificationStopCustom = false;
    }

    /// <summary>
    /// Contents 중단 유무 설정
    /// </summary>
    /// <param name="value"></param>
    public void SetNotificationStop(bool value)
    {
        if (_notificationStop != value)

            _notificationStop = value;

        MafiaDebug.Debug.Log("[Notification]", _notificationStop ? "Notification Stop True" : "Notification Stop false");
    }

    /// <summary>
    /// Contents 중단 유무 반환
    /// </summary>
    /// <returns></returns>
    public bool GetNotificationStop()
    {
        return _notificationStop;
    }

    /// <summary>
    /// 로그인이 끝날 때를 체크한다.
    /// </summary>
    public void CheckNotificationLoginExit()
    {
    }

    /// <summary>
    /// 전투가 끝날 때를 체크한다.
    /// </summary>
    public void CheckNotificationBattleExit()
    {
    }

    public void RemoveNotificationDataFromQueue(NotificationPopupType notificationType)
    {
        // Filters both the live and the reserved queues, rebuilding each; custom actions are not
        // affected.
        notificationQueue = new System.Collections.Generic.Queue<NotificationData>(notificationQueue.Where(x => x.notificationType != notificationType));
        notificationReserveQueue = new System.Collections.Generic.Queue<NotificationData>(notificationReserveQueue.Where(x => x.notificationType != notificationType));
    }
    #endregion
}
