/*
 * Manages the lifetime of UI popups through string-keyed EventMessenger broadcasts. The static
 * helpers such as Open, Close, Hide and UpdateData only broadcast, and the listeners registered in
 * OnEnable do the work. An open request is queued, and Update loads one per frame: it reuses an
 * inactive or single instance from instanceMap or instantiates a prefab, moves it to the end of
 * openedList, sets its panel depth and broadcasts POPUPMGR_OPEN. Because openedList stays in open
 * order, its last entry is what back-button handling acts on. Closed popups are either destroyed
 * or kept inactive in a bounded cache, and the popup UI root is switched off when nothing is open
 * unless a forced tutorial is running.
 */
using System;
using MafiaDebug;
using Singleton;
using UnityEngine;
using System.Collections.Generic;

public class PopupManager : MonoBehaviour
{
    public UIRoot popupUIRoot;
    public UICamera uiCamera;
    public Camera uiRenderCamera;
    public Transform popupParent;
    public LoadingIndicator loadingIndicator;
    public PopupBase[] basePopupList;

    /// <summary>
    /// Popups that are currently open, in the order they were last opened or reopened, so the last
    /// entry is the newest; hidden popups stay in this list.
    /// </summary>
    public List<PopupBase> openedList = new List<PopupBase>();
    /// <summary>
    /// Popups hidden one by one through Hide; they stay in openedList while hidden.
    /// </summary>
    public List<PopupBase> hideList = new List<PopupBase>();
    /// <summary>
    /// Number of closed auto-controlled popups kept inactive for reuse; when a closed popup would
    /// make the cache exceed this, the oldest one is destroyed.
    /// </summary>
    public int closeQueueLimitCount = 3;

    public Queue<SequentialOpenPopupData> sequentialOpenPopupQueue = new Queue<SequentialOpenPopupData>();
    public bool IsPlayingAnimation => _playingPopupAnimation != null;

    /// <summary>
    /// Stack of batches made by HideAll; UnHideAll pops only the newest batch, so nested hide and
    /// unhide calls unwind in reverse order.
    /// </summary>
    private BetterList<List<PopupBase>> hideQueue = new BetterList<List<PopupBase>>();
    /// <summary>
    /// Pending open requests, consumed one per frame by Update.
    /// </summary>
    private Queue<PopupData> openQueue = new Queue<PopupData>();
    /// <summary>
    /// Closed auto-controlled popups waiting for reuse, oldest first; _GetPopup pulls an instance
    /// out of it when that instance is reused.
    /// </summary>
    private List<PopupBase> closeQueue = new List<PopupBase>();
    /// <summary>
    /// Every live instance keyed by popup id and then by uid; closed cached popups stay here while
    /// inactive.
    /// </summary>
    private Dictionary<string, Dictionary<int, PopupBase>> instanceMap = new Dictionary<string, Dictionary<int, PopupBase>>();
    private Coroutine _playingPopupAnimation = null;

    /// <summary>
    /// uid given to the first instance of an id; _GetPopupActivate looks up this uid to find the
    /// single reusable instance.
    /// </summary>
    const int startUniqId = 0;

    public void SetMultiTouch(bool multiTouch)
    {
        if (uiCamera != null)
        {
            uiCamera.allowMultiTouch = multiTouch;
        }
    }

    /// <summary>
    /// Closes every open popup, empties all bookkeeping and then destroys the PopupBase objects
    /// under popupParent with DestroyImmediate; GetComponentsInChildren without arguments returns
    /// only components on active objects.
    /// </summary>
    public void ClearAll()
    {
        _OnMgrPopupCloseAll(null);
        openQueue.Clear();
        openedList.Clear();
        hideList.Clear();
        hideQueue.Clear();
        instanceMap.Clear();
        closeQueue.Clear();
        sequentialOpenPopupQueue.Clear();
        var temp = popupParent.GetComponentsInChildren<PopupBase>();
        for (int i = 0, max = temp.Length; i < max; ++i)
        {
            DestroyImmediate(temp[i].gameObject);
        }
    }

    /// <summary>
    /// Runs the close hooks directly on each popup hidden through Hide, then empties hideList and
    /// the HideAll batches; it does not remove these popups from openedList or instanceMap.
    /// </summary>
    public void ClearHideList()
    {
        for (int i = 0; i < hideList.Count; ++i)
        {
            hideList[i].OnCloseEnter();
            hideList[i].OnCloseEnd();
        }
        hideList.Clear();
        hideQueue.Clear();
    }

    /// <summary>
    /// Handles at most one open request per frame, so three Open calls made in the same frame load
    /// over the next three frames.
    /// </summary>
    void Update()
    {
        if (openQueue.Count > 0)
        {
            _LoadInstance(openQueue.Dequeue());
        }
    }

    /// <summary>
    /// Each listener added here has a matching RemoveListener in OnDisable; the two lists must be
    /// kept in step, or a disabled manager would still receive broadcasts.
    /// </summary>
    public void OnEnable()
    {
        EventMessenger<PopupData>.AddListener("POPUPMGR_POP", _OnMgrPopup);
        EventMessenger<PopupData>.AddListener("POPUPMGR_OPEN", _PopupStart);

        EventMessenger<PopupData>.AddListener("POPUP_OPEN", _OnPopupOpen);
        EventMessenger<PopupData>.AddListener("POPUP_CLOSE", _OnPopupClose);
        EventMessenger<PopupData>.AddListener("POPUP_END", _OnPopupCloseEnd);

        EventMessenger<PopupData>.AddListener("POPUP_FOCUS_OUT", _OnFocusOut);
        EventMessenger<PopupData>.AddListener("POPUP_FOCUS_IN", _OnFocusIn);

        EventMessenger<PopupData>.AddListener("POPUPMGR_CLOSE", _OnMgrPopupClose);
        EventMessenger<PopupData>.AddListener("POPUPMGR_CLOSEALL", _OnMgrPopupCloseAll);
        EventMessenger<PopupData>.AddListener("POPUPMGR_HIDE", _OnMgrPopupHide);
        EventMessenger<string[]>.AddListener("POPUPMGR_HIDEALL", _OnMgrPopupHideAll);
        EventMessenger<PopupData>.AddListener("POPUPMGR_UNHIDE", _OnMgrPopupUnHide);
        EventMessenger<PopupData>.AddListener("POPUPMGR_UNHIDEALL", _OnMgrPopupUnHideAll);
        EventMessenger<PopupData>.AddListener("POPUPMGR_UPDATE", _OnMgrPopupUpdateData);
        EventMessenger<string>.AddListener<PopupBase>("POPUPMGR_GET_POPUP_BASE", _OnMgrGetPopupBase);

        EventMessenger<float>.AddListener("POPUPMGR_CLEAR", _ClearPopup);
    }

    public void OnDisable()
    {
        EventMessenger<PopupData>.RemoveListener("POPUPMGR_POP", _OnMgrPopup);
        EventMessenger<PopupData>.RemoveListener("POPUPMGR_OPEN", _PopupStart);

        EventMessenger<PopupData>.RemoveListener("POPUP_OPEN", _OnPopupOpen);
        EventMessenger<PopupData>.RemoveListener("POPUP_CLOSE", _OnPopupClose);
        EventMessenger<PopupData>.RemoveListener("POPUP_END", _OnPopupCloseEnd);

        EventMessenger<PopupData>.RemoveListener("POPUP_FOCUS_OUT", _OnFocusOut);
        EventMessenger<PopupData>.RemoveListener("POPUP_FOCUS_IN", _OnFocusIn);

        EventMessenger<PopupData>.RemoveListener("POPUPMGR_CLOSE", _OnMgrPopupClose);
        EventMessenger<PopupData>.RemoveListener("POPUPMGR_CLOSEALL", _OnMgrPopupCloseAll);
        EventMessenger<PopupData>.RemoveListener("POPUPMGR_HIDE", _OnMgrPopupHide);
        EventMessenger<string[]>.RemoveListener("POPUPMGR_HIDEALL", _OnMgrPopupHideAll);
        EventMessenger<PopupData>.RemoveListener("POPUPMGR_UNHIDE", _OnMgrPopupUnHide);
        EventMessenger<PopupData>.RemoveListener("POPUPMGR_UNHIDEALL", _OnMgrPopupUnHideAll);
        EventMessenger<PopupData>.RemoveListener("POPUPMGR_UPDATE", _OnMgrPopupUpdateData);
        EventMessenger<string>.RemoveListener<PopupBase>("POPUPMGR_GET_POPUP_BASE", _OnMgrGetPopupBase);

        EventMessenger<float>.RemoveListener("POPUPMGR_CLEAR", _ClearPopup);
    }


    /// <summary>
    /// Returns the first match in openedList, which is the oldest opened instance with this id.
    /// </summary>
    public PopupBase GetOpenedPopupBase(string popupName)
    {
        if (openedList == null)
        {
            return null;
        }

        return openedList.Find(o => o.popupBaseData.id.Equals(popupName));
    }

    public bool IsOpenedPopup(string popupName)
    {
        return null != GetOpenedPopupBase(popupName);
    }

    /// <summary>
    /// Searches the pending requests in openQueue, not openedList, so it only finds popups that
    /// were requested but not yet loaded by Update.
    /// </summary>
    public PopupData GetOpenedPopupData(string popupName)
    {
        foreach (PopupData data in openQueue)
        {
            if (data.id == popupName)
            {
                return data;
            }
        }

        return null;
    }

    /// <summary>
    /// When several instances share the id, the one with the highest panel depth wins; because the
    /// comparison uses &lt;=, a tie goes to the one later in openedList.
    /// </summary>
    public GameObject GetOpenedPopupObject(string popupName)
    {
        if (openedList == null)
        {
            return null;
        }

        List<PopupBase> popList = openedList.FindAll(o => o.popupBaseData.id.Equals(popupName));
        if (popList == null || popList.Count == 0)
        {
            return null;
        }
        else if (popList.Count == 1)
        {
            return popList[0].gameObject;
        }
        else
        {
            PopupBase target = popList[0];
            for (int i = 0; i < popList.Count; ++i)
            {
                if (target.panel.depth <= popList[i].panel.depth)
                {
                    target = popList[i];
                }
            }

            return target.gameObject;
        }
    }

    static public PopupManager FindInstance()
    {
        return GameObject.FindObjectOfType<PopupManager>();
    }

    static public bool IsOpendPopup<T>() { return IsOpendPopup(typeof(T).Name); }

    /// <summary>
    /// Reads openedList through the CEO singleton rather than a manager instance, so it works from
    /// static code.
    /// </summary>
    static public bool IsOpendPopup(string popupID)
    {
        List<PopupBase> fromList = Singleton<CEO>.Instance.popupManager.openedList;
        if (fromList == null)
        {
            MafiaDebug.Debug.LogErrorFormat("PopupManager openedList in null {0}", popupID);
            return false;
        }

        for (int i = 0; i < fromList.Count; ++i)
        {
            if (fromList[i].popupBaseData.id == popupID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only entries whose id is InfoPopup are cast to InfoPopup before their Key is compared, so
    /// the cast is made only on those entries.
    /// </summary>
    static public bool TryFindInfoPopup(out PopupBase target, string key)
    {
        List<PopupBase> fromList = Singleton<CEO>.Instance.popupManager.openedList;
        target = null;

        if (fromList == null)
        {
            return false;
        }

        for (int i = 0; i < fromList.Count; ++i)
        {
            if (fromList[i].popupBaseData.id == "InfoPopup" && ((InfoPopup)fromList[i]).Key == key)
            {
                target = fromList[i];
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Wrapper that reorders its arguments for the main Open overload; abtoCtr becomes the
    /// request's autoControlled flag.
    /// </summary>
    static public void Open(string popupId, object popupData = null, Action<PopupBase> callbackOpen = null, Action<PopupBase> callbackClose = null, bool abtoCtr = true)
    {
        Open(abtoCtr, popupId, popupData, callbackOpen, callbackClose);
    }


    static public void Open<T>(object popupData = null, Action<PopupBase> onOpen = null, Action<PopupBase> onClose = null, bool abtoCtr = true) where T : PopupBase
    {
        Open(abtoCtr, typeof(T).Name, popupData, onOpen, onClose);
    }

    /// <summary>
    /// The uid of -1 marks the request as not yet bound to an instance; _LoadInstance assigns the
    /// real uid before the popup starts.
    /// </summary>
    static public void Open(bool autoCtr, string popupId, object popupData, Action<PopupBase> callbackOpen, Action<PopupBase> callbackClose)
    {
        PopupData data = new PopupData(autoCtr, -1, popupId, popupData, callbackOpen, callbackClose);
        EventMessenger<PopupData>.Broadcast("POPUPMGR_POP", data);
    }

    static public void Open(PopupData popupData)
    {
        EventMessenger<PopupData>.Broadcast("POPUPMGR_POP", popupData);
    }

    /// <summary>
    /// Matching is done by id only, so every open instance with this id is closed.
    /// </summary>
    static public void Close(string popupName)
    {
        PopupData data = new PopupData(false, -1, popupName, null, null, null);
        EventMessenger<PopupData>.Broadcast("POPUPMGR_CLOSE", data);
    }

    static public void Close<T>()
    {
        PopupData data = new PopupData(false, -1, typeof(T).Name, null, null, null);
        EventMessenger<PopupData>.Broadcast("POPUPMGR_CLOSE", data);
    }

    /// <summary>
    /// The ignore id travels as the request id; _OnMgrPopupCloseAll closes every open popup whose
    /// id differs from it.
    /// </summary>
    static public void CloseAll(string ignore = "")
    {
        PopupData data = new PopupData(false, -1, ignore, null, null, null);
        EventMessenger<PopupData>.Broadcast("POPUPMGR_CLOSEALL", data);
    }

    /// <summary>
    /// Hides every open instance with this id and records each in hideList for UnHide.
    /// </summary>
    static public void Hide(string target = "")
    {
        PopupData data = new PopupData(false, -1, target, null, null, null);
        EventMessenger<PopupData>.Broadcast("POPUPMGR_HIDE", data);
    }

    [Obsolete("Multiple popups won't be assured. Please pass ids as array", false)]
    static public void HideAll(string ignore)
    {
        EventMessenger<string[]>.Broadcast("POPUPMGR_HIDEALL", new string[] { ignore });
    }

    /// <summary>
    /// Ignored ids are matched case-insensitively, and the popups hidden by one call form one batch
    /// that UnHideAll restores together.
    /// </summary>
    static public void HideAll(params string[] ignore)
    {
        EventMessenger<string[]>.Broadcast("POPUPMGR_HIDEALL", ignore);
    }

    /// <summary>
    /// Restores only the first hidden popup in hideList with this id.
    /// </summary>
    static public void UnHide(string target = "")
    {
        PopupData data = new PopupData(false, -1, target, null, null, null);
        EventMessenger<PopupData>.Broadcast("POPUPMGR_UNHIDE", data);
    }

    static public void UnHideAll()
    {
        EventMessenger<PopupData>.Broadcast("POPUPMGR_UNHIDEALL", null);
    }

    /// <summary>
    /// Popups whose id equals ignore keep their layer; all other open popups are moved to the
    /// FocusOut layer.
    /// </summary>
    static public void FocusOut(string ignore = "")
    {
        PopupData data = new PopupData(false, -1, ignore, null, null, null);
        EventMessenger<PopupData>.Broadcast("POPUP_FOCUS_OUT", data);
    }

    static public void FocusIn()
    {
        EventMessenger<PopupData>.Broadcast("POPUP_FOCUS_IN", null);
    }

    /// <summary>
    /// Sent with autoControlled true; if no popup with this id is open, the same request is
    /// broadcast as a normal open, so the popup is opened with this data instead.
    /// </summary>
    static public void UpdateData<T>(object popupData, Action<PopupBase> callBackClose = null)
    {
        PopupData data = new PopupData(true, -1, typeof(T).Name, popupData, null, callBackClose);
        EventMessenger<PopupData>.Broadcast("POPUPMGR_UPDATE", data);
    }

    /// <summary>
    /// Switches an open cash shop to its gem tab through UpdateData; otherwise it changes the game
    /// zone to the shop with the gem tab.
    /// </summary>
    static public void CashShop_Gem()
    {
        if (Singleton<CEO>.Instance.IsOpenedPopup("CashShopPopup"))
        {
            UpdateData<CashShopPopup>(DefsShop.CASH_SHOP_TYPE.master_shop_gem);
        }
        else
        {
            Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.Shop, null, DefsShop.CASH_SHOP_TYPE.master_shop_gem);
        }
    }

    /// <summary>
    /// The loading indicator is shown before the request is queued and hidden in the open callback,
    /// which covers the frames between the request and the popup starting.
    /// </summary>
    public static void InfoCashShop_Cash(Action callBackOpen, Action callBackClose)
    {
        Singleton<CEO>.Instance.ShowLoadingIndicator(true);
        // The yes/no popup gets CashShop_Gem as its action, and callBackClose runs when the popup
        // finishes closing.
        Open<InfoPopup>(new InfoPopupData(DefsEnum.InfoPopupType.YES_NO, Localization.Get("Info_Msg_NotEnoughCash"), CashShop_Gem),
            x =>
            {
                Singleton<CEO>.Instance.ShowLoadingIndicator(false);
                callBackOpen?.Invoke();
            },
            x =>
            {
                callBackClose?.Invoke();
            }
        );
    }

    public static void CashShop_Gold()
    {
        Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.Shop, null, DefsShop.CASH_SHOP_TYPE.master_shop_gold);
    }

    public static void InfoCashShop_Gold()
    {
        Singleton<CEO>.Instance.ShowLoadingIndicator(true);
        // Unlike the cash version, only an open callback is passed, so the caller gets no notice
        // of the close.
        Open<InfoPopup>(new InfoPopupData(DefsEnum.InfoPopupType.YES_NO, Localization.Get("Info_Msg_NotEnoughGold"), CashShop_Gold),
            x =>
            {
                Singleton<CEO>.Instance.ShowLoadingIndicator(false);
            }
        );
    }

    public static void CashShop_Rose()
    {
    }

    public static void InfoCashShop_Rose()
    {
        Singleton<CEO>.Instance.ShowLoadingIndicator(true);
        Open<InfoPopup>(new InfoPopupData(DefsEnum.InfoPopupType.YES_NO, Localization.Get("Info_Msg_NotEnoughRose"), CashShop_Rose),
            x =>
            {
                Singleton<CEO>.Instance.ShowLoadingIndicator(false);
            }
        );
    }

    /// <summary>
    /// Local_str is a localization key passed through Localization.Get; InfoOK_Text takes text that
    /// is shown as given.
    /// </summary>
    public static void InfoOK(string Local_str, Action callback = null)
    {
        Singleton<CEO>.Instance.ShowLoadingIndicator(true);
        Open<InfoPopup>(new InfoPopupData(DefsEnum.InfoPopupType.OK, Localization.Get(Local_str), callback),
            x =>
            {
                Singleton<CEO>.Instance.ShowLoadingIndicator(false);
            }
        );
    }

    public static void InfoOK_Text(string text, Action callback = null)
    {
        Singleton<CEO>.Instance.ShowLoadingIndicator(true);
        Open<InfoPopup>(new InfoPopupData(DefsEnum.InfoPopupType.OK, text, callback),
            x =>
            {
                Singleton<CEO>.Instance.ShowLoadingIndicator(false);
            }
        );
    }

    public static void InfoYesOrNo(string Local_str, Action callback = null)
    {
        Singleton<CEO>.Instance.ShowLoadingIndicator(true);
        Open<InfoPopup>(new InfoPopupData(DefsEnum.InfoPopupType.YES_NO, Localization.Get(Local_str), callback),
            x =>
            {
                Singleton<CEO>.Instance.ShowLoadingIndicator(false);
            }
        );
    }

    /// <summary>
    /// Goes through UpdateData, so an open notification popup is refreshed with the new message
    /// rather than a second one being opened.
    /// </summary>
    static public void MessageNotification(string message)
    {
        UpdateData<MessageNotificationPopup>(message);
    }

    /// <summary>
    /// The listener registered in OnEnable returns the first open instance with this id; returnCall
    /// is sent along with the broadcast.
    /// </summary>
    static public void GetPopupBase(string id, Action<PopupBase> returnCall)
    {
        EventMessenger<string>.Broadcast<PopupBase>("POPUPMGR_GET_POPUP_BASE", id, returnCall);
    }

    /// <summary>
    /// The delay is in seconds and is passed to the private _ClearPopup(float), which schedules the
    /// cleanup.
    /// </summary>
    static public void ClearPopupInstance(float delay = 0.0f)
    {
        EventMessenger<float>.Broadcast("POPUPMGR_CLEAR", delay);
    }


    /// <summary>
    /// The root is switched on at request time, before Update loads the popup, so the popup is
    /// instantiated under an active root.
    /// </summary>
    private void _OnMgrPopup(PopupData data)
    {
        if (data == null)
        {
            return;
        }

        if (!popupUIRoot.gameObject.activeSelf)
        {
            _ActivatePopupManagerUIRoot();
        }

        openQueue.Enqueue(data);
    }

    /// <summary>
    /// Returns one more than the highest uid among this id's instances, or startUniqId if there are
    /// none. For example, instances with uids 0 and 2 give 3, and a single instance with uid 0
    /// gives 1. Since the search starts from 0, a new id always starts at 0.
    /// </summary>
    private int _GenUniqId(PopupData data)
    {
        if (!instanceMap.ContainsKey(data.id))
        {
            return PopupManager.startUniqId;
        }

        Dictionary<int, PopupBase> map = instanceMap[data.id];

        if (map == null)
        {
            return PopupManager.startUniqId;
        }

        int min = 0;
        foreach (KeyValuePair<int, PopupBase> kPair in map)
        {
            if (kPair.Value.popupBaseData.uid > min)
            {
                min = kPair.Value.popupBaseData.uid;
            }
        }

        return min + 1;
    }

    /// <summary>
    /// Finding an instance also removes it from closeQueue, so a cached popup that is being reused
    /// can no longer be evicted and destroyed by _PushToCloseQueue.
    /// </summary>
    private PopupBase _GetPopup(PopupData data)
    {
        if (!instanceMap.ContainsKey(data.id))
        {
            return null;
        }
        if (!instanceMap[data.id].ContainsKey(data.uid))
        {
            return null;
        }
        if (closeQueue.Contains(instanceMap[data.id][data.uid]))
        {
            closeQueue.Remove(instanceMap[data.id][data.uid]);
        }
        return instanceMap[data.id][data.uid];
    }

    /// <summary>
    /// Returns the instance holding startUniqId, the first one created for the id, whether it is
    /// active or not.
    /// </summary>
    private PopupBase _GetPopupActivate(PopupData data)
    {
        if (!instanceMap.ContainsKey(data.id))
        {
            return null;
        }
        if (!instanceMap[data.id].ContainsKey(startUniqId))
        {
            return null;
        }
        return instanceMap[data.id][startUniqId];
    }

    /// <summary>
    /// Returns the first inactive instance whose own data is auto-controlled; closed cached popups
    /// meet both conditions.
    /// </summary>
    private PopupBase _GetPopupInActivate(PopupData data)
    {
        if (!instanceMap.ContainsKey(data.id))
        {
            return null;
        }
        Dictionary<int, PopupBase> map = instanceMap[data.id];
        if (map == null)
        {
            return null;
        }

        foreach (KeyValuePair<int, PopupBase> kPair in map)
        {
            if (!kPair.Value.gameObject.activeSelf)
            {
                if (kPair.Value.popupBaseData.autoControlled == true)
                {
                    return kPair.Value;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Handles POPUPMGR_OPEN after _LoadInstance. OnRefreshCallBack receives the new request first.
    /// A popup that is already open only gets its data updated, while a closed one runs its open
    /// sequence with StartOpen as the continuation.
    /// </summary>
    private void _PopupStart(PopupData data)
    {
        PopupBase popup = _GetPopup(data);
        if (popup != null)
        {
            popup.gameObject.SetActive(true);
            popup.OnRefreshCallBack(data);
            if (popup.Opened)
                popup.OnUpdateData(data.data);
            else
                popup.OnOpenEnter(data.data, popup.StartOpen);
        }
    }

    /// <summary>
    /// Runs the open-end hook and then the requester's open callback with the instance; the lookup
    /// relies on data.uid having been set by _LoadInstance.
    /// </summary>
    private void _OnPopupOpen(PopupData data)
    {
        PopupBase popup = _GetPopup(data);
        popup.OnOpenEnd();
        if (data.callbackOpenEnd != null)
        {
            data.callbackOpenEnd.Invoke(popup);
        }
    }

    /// <summary>
    /// The order matters: the popup is deactivated and removed from both lists before the others
    /// get OnCloseAnother, so they see the list without it. Then it is destroyed if it is not
    /// auto-controlled, or cached otherwise. Destroy is deferred to the end of the frame, so
    /// callbackCloseEnd still receives a usable object.
    /// </summary>
    private void _OnPopupCloseEnd(PopupData data)
    {
        PopupBase popup = _GetPopup(data);
        if (popup != null)
        {
            popup.OnCloseEnd();
            popup.gameObject.SetActive(false);

            hideList.Remove(popup);
            openedList.Remove(popup);

            for (int i = 0; i < openedList.Count; ++i)
            {
                openedList[i].OnCloseAnother(data.id);
            }

            if (data.autoControlled == false)
            {
                _RemovePopup(popup);
            }
            else
            {
                _PushToCloseQueue(popup);
            }

            if (data.callbackCloseEnd != null)
            {
                data.callbackCloseEnd.Invoke(popup);
            }
        }

        _CheckActivatePopupManagerUIRoot();
    }

    /// <summary>
    /// Starts the close sequence; the popup is deactivated and filed away only later, when
    /// POPUP_END reaches _OnPopupCloseEnd.
    /// </summary>
    private void _OnPopupClose(PopupData data)
    {
        PopupBase popup = _GetPopup(data);
        if (popup != null)
        {
            popup.OnCloseEnter();
            popup.StartClose();
        }
    }

    /// <summary>
    /// Picks the instance for a request. If an auto-controlled id already has an inactive instance,
    /// that instance is reused. If every instance of the id is active, the uid-0 instance is reused
    /// only when it is onlyOne, and otherwise a new copy is made. In all other cases a new instance
    /// is created. For example, with uid 0 active and an auto-controlled uid 1 inactive, uid 1 is
    /// reused.
    /// </summary>
    private void _LoadInstance(PopupData data)
    {
        bool created = _IsCreated(data);
        bool activateAll = _IsActivateAll(data);
        PopupBase base_popup = null;

        if (data.autoControlled && created && !activateAll)
        {
            base_popup = _GetPopupInActivate(data);
            if (base_popup == null)
            {
                data.uid = _GenUniqId(data);
                base_popup = _InstancePopup(data);
            }
            else
            {
                data.uid = base_popup.popupBaseData.uid;
            }
        }
        else if (created && activateAll)
        {
            base_popup = _GetPopupActivate(data);
            if (base_popup == null || !base_popup.onlyOne)
            {
                data.uid = _GenUniqId(data);
                base_popup = _InstancePopup(data);
            }
            else
            {
                data.uid = base_popup.popupBaseData.uid;
            }
        }
        else
        {
            data.uid = _GenUniqId(data);
            base_popup = _InstancePopup(data);
        }

        // The instance is taken out before _OverDepth so it is not compared with itself, and it is
        // then added back at the end so it counts as the newest popup.
        if (openedList.Contains(base_popup))
        {
            openedList.Remove(base_popup);
        }

        // Opening a popup that was hidden through Hide also unhides it and drops it from hideList.
        if (hideList.Contains(base_popup))
        {
            base_popup.OnUnHide();
            hideList.Remove(base_popup);
        }

        _OverDepth(base_popup);
        openedList.Add(base_popup);

        _CheckActivatePopupManagerUIRoot();

        EventMessenger<PopupData>.Broadcast("POPUPMGR_OPEN", data);
    }

    /// <summary>
    /// Matches against the names of the serialized base popups; only ids not found there are loaded
    /// through ResourceManager.
    /// </summary>
    private bool _IsBasePopup(string popupID, out GameObject objectPopup)
    {
        for (int i = 0; i < basePopupList.Length; ++i)
        {
            if (basePopupList[i].name == popupID)
            {
                objectPopup = basePopupList[i].gameObject;
                return true;
            }
        }
        objectPopup = null;
        return false;
    }

    /// <summary>
    /// Loading-page popups are loaded with LoadedAssetType.Image; every other id uses the default
    /// LoadPopup call.
    /// </summary>
    private bool _IsLoadingPopup(string popupID)
    {
        if (popupID == typeof(LoadingPagePopup).Name)
        {
            return true;
        }

        if (popupID == typeof(StoryPreLoadingPopup).Name)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The PopupData object itself becomes the instance's popupBaseData, so the request and the
    /// instance share one uid and callback set.
    /// </summary>
    private PopupBase _InstancePopup(PopupData data)
    {
        GameObject popup = null;
        PopupBase popupBase = null;
        GameObject dataObj = null;

        if (!_IsBasePopup(data.id, out dataObj))
        {
            if (_IsLoadingPopup(data.id))
            {
                dataObj = Singleton<ResourceManager>.Instance.LoadPopup(data.id, LoadedAssetType.Image);
            }
            else
            {
                dataObj = Singleton<ResourceManager>.Instance.LoadPopup(data.id);
            }
        }

        if (dataObj == null)
        {
            MafiaDebug.Debug.LogError(string.Format("{0} is missing", data.id));
        }

        popup = PluginUtil.Instantiate(dataObj, popupParent);
        popup.SetActive(true);
        popupBase = popup.GetComponent<PopupBase>();

        // The uid is computed again before the instance is registered; no entry has been added
        // yet, so it equals the value _LoadInstance computed.
        data.uid = _GenUniqId(data);
        popupBase.popupBaseData = data;

        if (instanceMap.ContainsKey(data.id))
        {
            if (!instanceMap[data.id].ContainsKey(data.uid))
            {
                instanceMap[data.id].Add(data.uid, popupBase);
            }
        }
        else
        {
            Dictionary<int, PopupBase> map = new Dictionary<int, PopupBase>();
            map.Add(data.uid, popupBase);
            instanceMap.Add(data.id, map);
        }

        return popupBase;
    }

    /// <summary>
    /// Returns true for a uid of 0 or more and false for the -1 that the static Open helpers send.
    /// </summary>
    private bool _IsinvalidUID(PopupData data)
    {
        if (data.uid < 0)
        {
            return false;
        }
        return true;
    }

    private bool _IsCreated(PopupData data)
    {
        return instanceMap.ContainsKey(data.id);
    }

    /// <summary>
    /// True only when every instance registered under the id is active; a single inactive instance
    /// makes it false.
    /// </summary>
    private bool _IsActivateAll(PopupData data)
    {
        if (!instanceMap.ContainsKey(data.id))
        {
            return false;
        }

        bool activateAll = true;
        foreach (KeyValuePair<int, PopupBase> kPair in instanceMap[data.id])
        {
            if (!kPair.Value.gameObject.active)
            {
                activateAll = false;
                break;
            }
        }
        return activateAll;
    }



    /// <summary>
    /// Leaves the first popup at its existing depth, and leaves popups that ignore depth alignment
    /// alone unless they are also AlwaysTop. Otherwise the popup is layered over the chosen popup,
    /// or reset to layer zero when no popup qualifies.
    /// </summary>
    private void _OverDepth(PopupBase over)
    {
        if (openedList.Count <= 0)
        {
            return;
        }

        if (over.IgnoreDepthAlign && !over.AlwaysTop)
        {
            return;
        }

        PopupBase lastOpendPopup = _GetTopLayeredPopup(over);
        if (lastOpendPopup != null)
        {
            over.panel.SetLayerOver(lastOpendPopup.panel);
        }
        else
        {
            over.panel.SetLayerZero();
        }
    }

    /// <summary>
    /// An AlwaysTop popup goes over the deepest open panel. Since maxDepth starts at 0, the first
    /// entry is chosen when no depth is above 0. Any other popup goes over the newest popup that
    /// aligns depth, is auto-controlled and is not AlwaysTop.
    /// </summary>
    private PopupBase _GetTopLayeredPopup(PopupBase over)
    {
        if (over.AlwaysTop)
        {
            int maxDepth = 0;
            int index = 0;
            for (int i = 0; i < openedList.Count; ++i)
            {
                if (openedList[i].panel.depth > maxDepth)
                {
                    maxDepth = openedList[i].panel.depth;
                    index = i;
                }
            }

            return openedList[index];
        }

        for (int i = openedList.Count - 1; i >= 0; --i)
        {
            if (openedList[i].IgnoreDepthAlign)
            {
                continue;
            }

            if (openedList[i].popupBaseData.autoControlled == false)
            {
                continue;
            }

            if (openedList[i].AlwaysTop)
            {
                continue;
            }

            return openedList[i];
        }

        return null;
    }

    /// <summary>
    /// Sends the back press to the newest popup in openedList only.
    /// </summary>
    public void EnterBackButton()
    {
        if (openedList == null || openedList.Count == 0)
        {
            return;
        }

        PopupBase popup = openedList[openedList.Count - 1];
        if (null == popup)
        {
            return;
        }

        popup.OnBack();
    }

    /// <summary>
    /// Moves MoneyBarPopup to the front of openedList whenever it is not already there, so it is
    /// not the entry consulted unless it is the only popup open. This reordering lasts beyond the
    /// call.
    /// </summary>
    public bool TryFindBackProcessType(out BackProcessType type)
    {
        type = BackProcessType.NONE;
        if (openedList == null || openedList.Count == 0)
        {
            return false;
        }

        var toolTip = openedList.Find(o => o.popupBaseData.id == "MoneyBarPopup");
        int index = -1;
        if (toolTip != null)
        {
            index = openedList.FindIndex(o => o.popupBaseData.id == "MoneyBarPopup");
        }

        if (index > 0)
        {
            openedList.RemoveAt(index);
            openedList.Insert(0, toolTip);
        }

        PopupBase popup = openedList[openedList.Count - 1];
        if (null == popup)
        {
            return false;
        }

        type = popup.AndroidBackType;
        return true;
    }

    public PopupBase GetLastPopup()
    {
        if (openedList == null || openedList.Count == 0)
        {
            return null;
        }

        PopupBase popup = openedList[openedList.Count - 1];
        return popup;
    }

    /// <summary>
    /// Calls Close on the newest popup; the manager's lists change later, when the close end is
    /// handled.
    /// </summary>
    public void CloseLastOpenedPopup()
    {
        if (openedList == null || openedList.Count == 0)
        {
            return;
        }

        PopupBase popup = openedList[openedList.Count - 1];
        if (null == popup)
        {
            return;
        }

        popup.Close();
    }


    /// <summary>
    /// Besides the camera manager's focus-out, every open popup except those with data.id is moved,
    /// with all its children, to the FocusOut layer.
    /// </summary>
    private void _OnFocusOut(PopupData data)
    {
        int layer = LayerMask.NameToLayer("FocusOut");
        Singleton<MafiaCameraManager>.Instance.FocusOut();
        for (int i = openedList.Count - 1; i >= 0; --i)
        {
            if (openedList[i].popupBaseData.id != data.id)
            {
                PluginUtil.SetLayerRecursive(openedList[i].gameObject, layer);
            }
        }
    }

    /// <summary>
    /// Puts every open popup back on the NGUI layer, including the ones FocusOut skipped; the data
    /// argument is not used.
    /// </summary>
    private void _OnFocusIn(PopupData data)
    {
        int layer = LayerMask.NameToLayer("NGUI");
        Singleton<MafiaCameraManager>.Instance.FocusIn();
        for (int i = openedList.Count - 1; i >= 0; --i)
        {
            PluginUtil.SetLayerRecursive(openedList[i].gameObject, layer);
        }
    }

    private void _OnMgrPopupClose(PopupData data)
    {
        for (int i = 0; i < openedList.Count; ++i)
        {
            if (openedList[i].popupBaseData.id == data.id)
            {
                openedList[i].Close();
            }
        }
    }

    /// <summary>
    /// A copy of openedList is iterated, so removals from openedList during a Close call cannot
    /// shift the loop. A null argument closes everything, and popups already closing are skipped,
    /// so Close is not called on them twice.
    /// </summary>
    private void _OnMgrPopupCloseAll(PopupData ignore)
    {
        PopupBase[] targetList = openedList.ToArray();
        for (int i = 0; i < targetList.Length; i++)
        {
            if (targetList[i].IsClosing)
            {
                continue;
            }

            if (ignore == null)
            {
                targetList[i].Close();
            }
            else if (targetList[i].popupBaseData.id != ignore.id)
            {
                targetList[i].Close();
            }
        }

        _CleanUpHideList();
        _CheckActivatePopupManagerUIRoot();
    }

    private void _OnMgrPopupHide(PopupData data)
    {
        for (int i = 0; i < openedList.Count; i++)
        {
            if (openedList[i].popupBaseData.id == data.id)
            {
                if (!hideList.Contains(openedList[i]))
                    hideList.Add(openedList[i]);

                openedList[i].gameObject.SetActive(false);
                openedList[i].OnHide();
            }
        }
    }

    /// <summary>
    /// A null array is treated as empty, so every open popup that is not already hidden or closing
    /// is hidden as part of the batch.
    /// </summary>
    private void _OnMgrPopupHideAll(string[] ignoreIDs)
    {
        List<string> ignoreStringList = new List<string>(ignoreIDs ?? new string[0]);
        List<PopupBase> hidePopupList = new List<PopupBase>();

        for (int i = 0; i < openedList.Count; i++)
        {
            //이미 히든 상태이거나 클로즈 중이면 포패스
            if (openedList[i].IsHide || openedList[i].IsClosing)
            {
                continue;
            }

            string ignore = ignoreStringList.Find(x => x.Equals(openedList[i].popupBaseData.id, StringComparison.InvariantCultureIgnoreCase));
            if (ignore != null)
            {
                continue;
            }
            hidePopupList.Add(openedList[i]);
            openedList[i].gameObject.SetActive(false);
            openedList[i].OnHide();
        }

        // Only batches that hid at least one popup are stored, so an UnHideAll after an empty
        // HideAll does not pop an earlier batch.
        if (hidePopupList.Count > 0)
        {
            hideQueue.Add(hidePopupList);
        }
    }

    /// <summary>
    /// Destroyed popups compare equal to null in Unity, so this drops entries whose objects were
    /// destroyed, such as those removed by _ClearPopup.
    /// </summary>
    private void _CleanUpHideList()
    {
        hideList.RemoveAll(x => x == null);
    }

    private void _OnMgrPopupUnHide(PopupData data)
    {
        _CleanUpHideList();
        for (int i = 0; i < hideList.Count; i++)
        {
            if (hideList[i].popupBaseData.id == data.id)
            {
                hideList[i].gameObject.SetActive(true);
                hideList[i].OnUnHide();
                // Removing while indexing is safe here only because the loop stops right after.
                hideList.Remove(hideList[i]);
                break;
            }
        }
    }

    private void _OnMgrPopupUnHideAll(PopupData data)
    {
        if (hideQueue.size == 0)
        {
            return;
        }

        // BetterList.Pop removes and returns the newest batch, so only the most recent HideAll is
        // undone.
        List<PopupBase> hidePopupList = hideQueue.Pop();
        
        for (int i = 0; i < hidePopupList.Count; i++)
        {
            // Skips popups destroyed while they were hidden.
            if(hidePopupList[i] == null)
            {
                continue;
            }

            hidePopupList[i].gameObject.SetActive(true);
            hidePopupList[i].OnUnHide();
        }

        hidePopupList.Clear();
    }

    private void _OnMgrPopupUpdateData(PopupData data)
    {
        bool hit = false;
        for (int i = 0; i < openedList.Count; ++i)
        {
            if (openedList[i].popupBaseData.id == data.id)
            {
                // The existing uid is carried over so later lookups by this data still find the
                // same instance; popups that are not onlyOne get their own copy of the data.
                PopupData target = data;
                if (!openedList[i].onlyOne)
                {
                    target = new PopupData(data.autoControlled, -1, data.id, data.data, data.callbackOpenEnd, data.callbackCloseEnd);
                }
                target.uid = openedList[i].popupBaseData.uid;

                openedList[i].popupBaseData = target;

                openedList[i].OnUpdateData(data.data);
                hit = true;
            }
        }

        if (!hit)
        {
            EventMessenger<PopupData>.Broadcast("POPUPMGR_POP", data);
        }
    }

    /// <summary>
    /// Returns the first open match in open order, or null when none is open.
    /// </summary>
    private PopupBase _OnMgrGetPopupBase(string id)
    {
        for (int i = 0; i < openedList.Count; ++i)
        {
            if (openedList[i].popupBaseData.id == id)
            {
                return openedList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Example with a limit of 3: when a fourth closed popup is added, the oldest one is destroyed
    /// and removed from instanceMap, and three stay cached.
    /// </summary>
    private void _PushToCloseQueue(PopupBase popup)
    {
        closeQueue.Add(popup);
        if (closeQueue.Count > closeQueueLimitCount)
        {
            PopupBase popupBase = closeQueue[0];
            _RemovePopup(popupBase);
            closeQueue.RemoveAt(0);
        }
    }

    /// <summary>
    /// Returns right after the removal because changing the dictionaries would break the foreach
    /// enumerators; an id left with no instances is dropped so _IsCreated becomes false for it.
    /// </summary>
    private void _RemovePopup(PopupBase popup)
    {
        foreach (KeyValuePair<string, Dictionary<int, PopupBase>> kPair in instanceMap)
        {
            foreach (KeyValuePair<int, PopupBase> popupPair in kPair.Value)
            {
                if (popupPair.Value == popup)
                {
                    Destroy(popupPair.Value.gameObject);
                    kPair.Value.Remove(popupPair.Key);

                    if (kPair.Value.Count <= 0)
                    {
                        instanceMap.Remove(kPair.Key);
                    }
                    return;
                }
            }
        }
    }

    private void _ClearPopup(float delay = 0.0f)
    {
        // Schedules the parameterless _ClearPopup by name after the delay in seconds, through
        // MonoBehaviour.Invoke.
        Invoke("_ClearPopup", delay);
    }

    /// <summary>
    /// Destroys every instance whose object is inactive in the hierarchy, which includes cached
    /// closed popups and hidden ones, and removes them from openedList. Keys are gathered in lists
    /// and removed after each loop, because a Dictionary cannot be changed while it is being
    /// enumerated.
    /// </summary>
    private void _ClearPopup()
    {
        BetterList<string> removeKeyList = new BetterList<string>();

        foreach (KeyValuePair<string, Dictionary<int, PopupBase>> kPair in instanceMap)
        {
            BetterList<int> uidList = new BetterList<int>();
            foreach (KeyValuePair<int, PopupBase> popupPair in kPair.Value)
            {
                if (!popupPair.Value.gameObject.activeInHierarchy)
                {
                    if (openedList.Contains(popupPair.Value))
                    {
                        openedList.Remove(popupPair.Value);
                    }
                    Destroy(popupPair.Value.gameObject);
                    uidList.Add(popupPair.Key);
                }
            }

            for (int i = 0; i < uidList.size; i++)
            {
                kPair.Value.Remove(uidList[i]);
            }

            uidList.Clear();
            uidList = null;



            if (kPair.Value.Count <= 0)
            {
                removeKeyList.Add(kPair.Key);
            }

        }

        for (int j = 0; j < removeKeyList.size; j++)
        {
            instanceMap.Remove(removeKeyList[j]);
        }

        removeKeyList.Clear();
        removeKeyList = null;

        _CheckActivatePopupManagerUIRoot();
    }

    /// <summary>
    /// While a forced tutorial is available the root is kept on. Otherwise it is visible only while
    /// openedList has entries, and hidden popups count as entries.
    /// </summary>
    private void _CheckActivatePopupManagerUIRoot()
    {
        if (popupUIRoot == null || popupUIRoot.gameObject == null)
        {
            return;
        }

        if (Singleton<TutorialManager>.Instance.CheckAvailableForced())
        {
            _ActivatePopupManagerUIRoot();
            return;
        }

        popupUIRoot.gameObject.SetActive(openedList.Count > 0);
    }

    private void _ActivatePopupManagerUIRoot()
    {
        if (popupUIRoot == null || popupUIRoot.gameObject == null)
        {
            return;
        }

        popupUIRoot.gameObject.SetActive(true);
    }

    public void EnqueueSequentialOpenPopup(SequentialOpenPopupData sequentialPopupData)
    {
        sequentialOpenPopupQueue.Enqueue(sequentialPopupData);
    }

    /// <summary>
    /// Takes one entry at a time. An entry whose check fails is skipped at once by recursing, while
    /// an entry that opens gets this method as its callback, so the next entry is handled when that
    /// callback runs.
    /// </summary>
    public void ShowSequentialOpenPopups()
    {
        if (sequentialOpenPopupQueue.Count == 0)
        {
            return;
        }

        SequentialOpenPopupData popupData = sequentialOpenPopupQueue.Dequeue();

        if (popupData.CheckOpen())
        {
            popupData.OpenPopup(ShowSequentialOpenPopups);
        }
        else
        {
            ShowSequentialOpenPopups();
        }
    }
}
