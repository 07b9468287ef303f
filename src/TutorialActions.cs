/*
 * Carries out tutorial steps on the NGUI interface and in the running battle. A widget is found by
 * popup name, optional parent name and widget name, searching the open popup reported by the popup
 * manager, or the in-game UI anchor when no such popup is open. The found widget is then raised
 * above a dimmed backdrop, given a prefab guide or tooltip beside it, or moved to the Tutorial
 * layer. One depth counter, _tutorial_current_depth, places focus panels, the dim, tooltips,
 * dialogues and the aim guide; focusing raises it, resetting lowers it, and Init restores its
 * start value. Created overlays and focus records are kept in dictionaries by id so the matching
 * destroy or reset call can undo them, and the remaining methods forward battle, camera, AI, skill
 * and event-callback requests to game singletons.
 */
using System;
using System.Collections.Generic;
using MAFIA;
using MasterData;
using Singleton;
using UnityEngine;
using Debug = MafiaDebug.Debug;

/// <summary>
/// 튜토리얼 동작 타입 - 별도의 연출적인 액션은 제외 - 기존에 쓰던 클래스 그대로 사용.
/// </summary>
public class TutorialActions : MonoBehaviour
{
    #region Values

    /// <summary>
    /// Anchor in the scene; every overlay, dim, tooltip and aim guide created here ends up as its
    /// child, so offsets are in this object's local space.
    /// </summary>
    [SerializeField]
    private GameObject _tutorialObjParent = null;

    /// <summary>
    /// Set in Awake, so it holds the most recently awakened instance.
    /// </summary>
    public static TutorialActions instance { get; private set; }

    /// <summary>
    /// Created once on the first ShowUI call and then only shown or hidden, never rebuilt.
    /// </summary>
    private GameObject _dimmedObject = null;

    /// <summary>
    /// Focus records keyed by int id; multi-widget calls store widget i under id + i.
    /// ResetFocusUI(id) reads them to restore depth, panel and layer.
    /// </summary>
    private Dictionary<int, focusData> focusUI;
    /// <summary>
    /// Overlay objects keyed by string id, made by FocusSupply and ShowToolTip and removed by
    /// DestroyFocusSupplyUI.
    /// </summary>
    private Dictionary<string, GameObject> focusSupplyUIList;

    /// <summary>
    /// Running NGUI depth for tutorial layers, starting at 10000. FocusUI and refreshing
    /// ActiveDimmed raise it, ResetFocusUI lowers it, and Init sets it back to 10000.
    /// </summary>
    private int _tutorial_current_depth = 10000;
    /// <summary>
    /// Step added and removed by the dim refresh and by focus reset; FocusUI adds this plus a local
    /// offset of 10.
    /// </summary>
    private const int _tutorialDepth = 5;

    /// <summary>
    /// Cached panel of the MoneyBarPopup; ShowUI sets it just under the dim, and Init puts it to
    /// 9900.
    /// </summary>
    private UIPanel moneybarPanel;

    /// <summary>
    /// Lazily created by CreateAimControlUI and cleared by DestroyAimControlUI.
    /// </summary>
    private AimControlGuide _aimcontrol = null;

    /// <summary>
    /// Guide records from ShowGuideUI, keyed by string id; DestroyFocusSupplyUI(id) also clears the
    /// entry with the same id, so both dictionaries share one id space.
    /// </summary>
    private Dictionary<string, FocusData> _uiSet = null;
    #endregion Values

    /// <summary>
    /// Gives callers the same anchor object that created overlays are parented to.
    /// </summary>
    public GameObject GetAnchor
    {
        get
        {
            return _tutorialObjParent;
        }
    }

    void Awake()
    {
        // Each Awake overwrites the static, so with several instances the last one to wake is
        // used.
        instance = this;
    }

    /// <summary>
    /// 신경 쓰지 않아도 됨. 초기화 타입(노드 스키마만 보고 포커스가 꼬일 때 사용)
    /// </summary>
    public void DestroyFocusSupplyUI()
    {
        // Bulk cleanup for every overlay except the entry under the key "Ignore", which survives
        // this reset.
        if (focusSupplyUIList != null && 0 < focusSupplyUIList.Count)
        {
            // Keys are copied first because DestroyFocusSupplyUI(key) removes entries, and
            // changing a Dictionary while enumerating its Keys throws.
            List<string> keys = new List<string>(focusSupplyUIList.Keys);
            for (int i = 0; i < keys.Count; ++i)
            {
                if (keys[i].Equals("Ignore") == false)
                    DestroyFocusSupplyUI(keys[i]);
            }
        }
    }

    /// <summary>
    /// 신경 쓰지 않아도 됨. 초기화 타입(노드 스키마만 보고 포커스가 꼬일 때 사용)
    /// </summary>
    public void ResetFocusUI()
    {
        // Undoes every focus record, both raised-depth focus and layer-only entries.
        if( focusUI != null && 0 < focusUI.Count)
        {
            // Snapshot of keys, since ResetFocusUI(key) removes each entry from focusUI while the
            // loop runs.
            List<int> keys = new List<int>(focusUI.Keys);
            
            for(int i = 0; i < keys.Count; ++i )
            {
                ResetFocusUI( keys[i] );
            }
        }
    }

    /// <summary>
    /// 신경 쓰지 않아도 됨. 초기화 타입(노드 스키마만 보고 포커스가 꼬일 때 사용)
    /// </summary>    
    public void Init()
    {
        // Overlays go first, then focus records; both reset paths lower _tutorial_current_depth,
        // so the counter is set to 10000 only after them to end at a known value.
        DestroyFocusSupplyUI();
        ResetFocusUI();
        _tutorial_current_depth = 10000;

        // The money bar's depth is returned to 9900 only if ShowUI cached its panel earlier.
        if (moneybarPanel != null)
            moneybarPanel.depth = 9900;
    }

    /// <summary>
    /// 포커스 튜토리얼에서 주황박스를 특정 UI에 입힐 때 사용
    /// </summary>
    /// <param name="ID">연출 포커스 아이디</param>
    /// <param name="isUp">해당 대상 UI 뒤? 앞?</param>
    /// <param name="targetPopupName">대상 UI가 존재하는 팝업 이름</param>
    /// <param name="targetSubObjectName">대상 UI의 윗계층 이름(없으면 NULL)</param>
    /// <param name="targetName">대상 UI 이름</param>
    /// <param name="offset_position">속성별 찾아보기 위치 오프셋</param>
    /// <param name="Rotation">속성별 찾아보기 회전값</param>
    /// <param name="SupplyUIName">속성별 찾아보기 UI 이름</param>
    public bool FocusSupply(string id, bool isUp, string targetPopupName, string targetSubObjectName, string targetName, Vector3 offset_position, Vector3 Rotation, string SupplyUIName = "FocusSuppluUI")
    {
        // Resolves the widget through the popup or in-game UI search; an unresolved widget fails
        // before any prefab is loaded.
        GameObject target = GetTarget(targetPopupName, targetSubObjectName, targetName);
        if (!target)
            return false;

        // A null SupplyUIName falls back to the default prefab name, same as the default argument
        // value.
        return FocusSupply(id, isUp, target, offset_position, Rotation, (SupplyUIName == null) ? "FocusSuppluUI" : SupplyUIName);
    }

    /// <summary>
    /// 특정 UI 주변으로 패턴(Item)의 속성값별 UI를 보여 줄 때 사용
    /// </summary>
    /// <param name="id">연출 포커스 아이디</param>
    /// <param name="targetPopupName">대상 UI가 존재하는 팝업 이름</param>
    /// <param name="targetSubObjectName">대상 UI의 윗계층 이름(없으면 NULL)</param>
    /// <param name="targetName">대상 UI 이름</param>
    /// <param name="offset_pos">속성별 찾아보기 버튼 위치 오프셋</param>
    /// <param name="offset_rotation">속성별 찾아보기 버튼 회전각 오프셋</param>
    /// <param name="tooltipName">속성별 찾아보기 버튼 이름</param>
    /// <param name="textureName">연관 아이템 이름 텍스처</param>
    /// <param name="stringid">설명 텍스트</param>
    public bool ShowToolTip(string id, string targetPopupName, string targetSubObjectName, string targetName, Vector3 offset_pos, Vector3 offset_rotation, string tooltipName, string textureName, string stringid, string audioName)
    {
        // Unlike FocusSupply there is no check for an existing id here; the id must be unused,
        // since Dictionary.Add at the end throws on a duplicate key after the tooltip is created.
        GameObject target = GetTarget(targetPopupName, targetSubObjectName, targetName);
        if (!target)
            return false;

        // The tooltip is placed at the target's position plus offset_pos under the tutorial
        // anchor, with offset_rotation as world rotation.
        GameObject tooltip = _CreateObject(target, offset_pos, offset_rotation, tooltipName);
        if (null == tooltip)
            return false;

        try
        {
            // The tooltip is drawn 10 above the current tutorial depth, e.g. 10010 right after
            // Init, so it sits over focused widgets.
            tooltip.GetComponent<UIPanel>().depth = this._tutorial_current_depth + 10;
            tooltip.SetActive(false);
            // Toggling inactive then active runs OnDisable and OnEnable, so the panel re-registers
            // with its new depth.
            tooltip.SetActive(true);

            // Init receives the texture name, the string id and the audio name; a missing UIPanel
            // or UICustomToolTip component throws and lands in the catch.
            tooltip.GetComponent<UICustomToolTip>().Init(textureName, stringid, audioName);
        }
        catch
        {
            // On any failure the new tooltip is destroyed and nothing is registered, so the id
            // stays free.
            GameObject.Destroy(tooltip);
            return false;
        }

        if (focusSupplyUIList == null)
            focusSupplyUIList = new Dictionary<string, GameObject>();

        // The tooltip is removed later by DestroyFocusSupplyUI(id).
        focusSupplyUIList.Add(id, tooltip);
        return true;
    }

    /// <summary>
    /// 포커스 튜토리얼에서 주황박스를 특정 UI에 입힐 때 사용
    /// </summary>
    /// <param name="id">연출 포커스 아이디</param>
    /// <param name="isUp">해당 대상 UI 뒤? 앞?</param>
    /// <param name="targetUI">대상 UI</param>
    /// <param name="offset_position">속성별 찾아보기 위치 오프셋</param>
    /// <param name="Rotation">속성별 찾아보기 회전값</param>
    /// <param name="SupplyUIName">속성별 찾아보기 UI 이름</param>
    public bool FocusSupply(string id, bool isUp, GameObject targetUI, Vector3 offset_position, Vector3 Rotation, string SupplyUIName)
    {
        // Same default as the string-based overload, for direct callers passing null.
        SupplyUIName = (SupplyUIName == null) ? "FocusSuppluUI" : SupplyUIName;
        if (focusSupplyUIList == null)
            focusSupplyUIList = new Dictionary<string, GameObject>();

        // 이미 등록 되었다면 실패
        if (focusSupplyUIList.ContainsKey(id))
            return false;

        // Fails before registering anything when the prefab cannot be loaded or placed.
        GameObject focusSupplyUI = _CreateObject(targetUI, offset_position, Rotation, SupplyUIName);
        if (null == focusSupplyUI)
            return false;

        try
        {
            // Takes the target's own UIPanel depth; a target without a UIPanel throws here and
            // goes to the fallback path.
            int depth = targetUI.GetComponent<UIPanel>().depth;

            // Example: target panel depth 50 gives 51 with isUp (in front) and 49 without
            // (behind).
            depth = ((isUp) ? (depth + 1) : (depth - 1));

            focusSupplyUI.GetComponent<UIPanel>().depth = depth;
            focusSupplyUI.SetActive(false);
            focusSupplyUI.SetActive(true);
        }
        catch
        {
            // Fallback depth is the counter plus 5, e.g. 10005 after Init.
            focusSupplyUI.GetComponent<UIPanel>().depth = _tutorial_current_depth + _tutorialDepth;
            focusSupplyUI.SetActive(false);
            focusSupplyUI.SetActive(true);

            // The overlay is still registered and shown, but false is returned; the caller can
            // remove it with DestroyFocusSupplyUI(id).
            focusSupplyUIList.Add(id, focusSupplyUI);
            return false;
        }

        focusSupplyUIList.Add(id, focusSupplyUI);
        return true;
    }

    /// <summary>
    /// Loads the named prefab through ResourceManager, instantiates it and places it relative to
    /// targetUI under the tutorial anchor; returns null if the prefab is missing or placement
    /// throws.
    /// </summary>
    private GameObject _CreateObject(GameObject targetUI, Vector3 offset_position, Vector3 Rotation, string objName)
    {
        // Every overlay prefab used by FocusSupply, ShowToolTip and ShowGuideUI is loaded from
        // this one bundle name.
        GameObject prefab = Singleton<ResourceManager>.Instance.LoadAsset<GameObject>("tutorial__tutorialflows__00global", objName);
        if (null == prefab)
            return null;

        // Each call makes a new instance; callers own it and must destroy it.
        GameObject createdObject = GameObject.Instantiate(prefab) as GameObject;
        try
        {
            // Parenting to the target and zeroing localPosition moves the object onto the target's
            // pivot in world space.
            createdObject.transform.parent = targetUI.transform;
            createdObject.transform.localPosition = Vector3.zero;

            // Setting Transform.parent keeps the world position, so the object stays on the target
            // while becoming a child of the anchor.
            createdObject.transform.parent = _tutorialObjParent.transform;
            // The offset is then applied in the anchor's local space, not the target's.
            createdObject.transform.localPosition += offset_position;
            // Rotation is absolute in world space; the target's rotation is not inherited.
            createdObject.transform.rotation = Quaternion.Euler(Rotation);
            // Scale is reset after reparenting, which would otherwise carry over the target's
            // scale.
            createdObject.transform.localScale = Vector3.one;

            // Toggling runs OnDisable/OnEnable so the new parent and placement are picked up.
            createdObject.SetActive(false);
            createdObject.SetActive(true);
        }
        catch
        {
            GameObject.Destroy(createdObject);
            return null;
        }

        return createdObject;
    }

    /// <summary>
    /// UI를 클릭(push)할 때 우측버튼으로 스크롤뷰가 실행되는 버그가 발생하여, 
    /// 포커스에 들어간 스크롤 뷰는 강제로 disable 시킨다.
    /// </summary>
    /// <param name="targetPopupName">스크롤 뷰 부모 팝업 이름</param>
    /// <param name="targetSubObjectName">스크롤 뷰의 부모 이름(없으면 NULL)</param>
    /// <param name="targetName">스크롤 뷰 이름</param>
    public bool ActiveScrollView(string targetPopupName, string targetSubObjectName, string targetName)
    {
        // Only the popup-manager path is tried here; widgets under the in-game UI anchor are not
        // reached.
        GameObject findPopupObject = null;
        if (!_TryFindTargetPopup(targetPopupName, out findPopupObject))
            return false;

        GameObject target = _GetChildObj(findPopupObject, targetSubObjectName, targetName);
        if (!target)
            return false;

        // Returns false when the found object has no UIScrollView component.
        UIScrollView scroll = target.GetComponent<UIScrollView>();
        if (null == scroll)
            return false;

        // Only disables the scroll view component; nothing here enables it again.
        scroll.enabled = false;
        return true;
    }

    /// <summary>
    /// 해당 UI 가져오기
    /// </summary>
    /// <param name="targetPopupName">대상 UI가 존재하는 팝업 이름</param>
    /// <param name="targetSubObjectName">대상 UI의 윗계층 이름(없으면 NULL)</param>
    /// <param name="targetName">대상 UI 이름</param>
    public GameObject GetTarget(string targetPopupName, string targetSubObjectName, string targetName)
    {
        // Two-stage lookup: the popup manager's opened popup first, then a child named
        // targetPopupName under the in-game UI anchor.
        GameObject findPopupObject = null;
        GameObject target = null;
        if (!_TryFindTargetPopup(targetPopupName, out findPopupObject))
        {
            // 인게임 타입(HUD, 총기 UI등)
            if (Singleton<GameManager>.Instance.inGameUI != null)
            {
                // Here targetPopupName names a child object of the in-game UI anchor rather than a
                // popup.
                findPopupObject = _GetChildObj(Singleton<GameManager>.Instance.inGameUI.UIAnchor, null, targetPopupName);
                if (findPopupObject != null)
                    target = _GetChildObj(findPopupObject, targetSubObjectName, targetName);
            }
            else
            {
                return null;
            }
        }

        // Reached when the popup was found, or when the in-game search missed; in the second case
        // findPopupObject or the widget search is null, so the result stays null.
        if (null == target)
            target = _GetChildObj(findPopupObject, targetSubObjectName, targetName);

        return target;
    }

    /// <summary>
    /// 대화 팝업에서 특정 팝업 오브젝트가 포함되었는지 체크 (덱수, 스킬 언로크 팝업 대응)
    /// </summary>
    /// <param name="targetPopupName">대상 UI가 존재하는 팝업 이름</param>
    /// <param name="targetSubObjectName">대상 UI의 윗계층 이름(없으면 NULL)</param>
    /// <param name="targetName">대상 UI 이름</param>
    public bool IsActiveObject(string targetPopupName, string targetSubObjectName, string targetName)
    {
        var go = GetTarget(targetPopupName, targetSubObjectName, targetName);

        if (null == go)
            return false;

        // activeSelf is the object's own flag, so this can be true while a parent is inactive.
        return go.activeSelf;
    }

    /// <summary>
    /// 연출용 포커스 해제
    /// </summary>
    /// <param name="id">연출 포커스 아이디</param>
    public void DestroyFocusSupplyUI(string id)
    {
        // Destroys the overlay object and frees the id for reuse.
        if (focusSupplyUIList != null && focusSupplyUIList.ContainsKey(id))
        {
            GameObject.Destroy(focusSupplyUIList[id]);
            focusSupplyUIList.Remove(id);
        }

        // The same id also clears a ShowGuideUI entry, restoring or removing its guide and panel.
        if( _uiSet != null && _uiSet.ContainsKey( id ) )
        {
            RestoreUI( id );
        }

    }

    /// <summary>
    /// 일반 레이어로 포커스 처리(TutorialBackColl)
    /// </summary>
    /// <param name="id">연출 포커스 아이디</param>
    /// <param name="targetPopupName">대상 UI가 존재하는 팝업 이름</param>
    /// <param name="targetSubObjectName">대상 UI의 윗계층 이름(없으면 NULL)</param>    
    /// <param name="enableUINames">사용성을 열어 줄 UI 이름들(Extrnal Tutrial Parsing 결과가 아님)</param>
    public bool LayerToTutorial(int id, string targetPopupName, string targetSubObjectName, string[] enableUINames)
    {
        // Registers widgets for input only: their layer changes, but depth and dimming are
        // untouched.
        if (focusUI == null)
            focusUI = new Dictionary<int, focusData>();

        var popupObject = default(GameObject);
        // Falls back to a child named targetPopupName under the in-game UI anchor.
        if (!_TryFindTargetPopup(targetPopupName, out popupObject))
        {
            if (Singleton<GameManager>.Instance.inGameUI != null)
            {
                popupObject = _GetChildObj(Singleton<GameManager>.Instance.inGameUI.UIAnchor, null, targetPopupName);
            }

            if (popupObject == null)
                return false;
        }

        // A null or empty list does nothing and still returns true.
        if (enableUINames != null && 0 < enableUINames.Length)
        {
            for (int i = 0; i < enableUINames.Length; ++i)
            {
                var target = _GetChildObj(popupObject, targetSubObjectName, enableUINames[i]);
                if (null == target)
                    continue;

                // Widget i is stored as id + i; an existing key is kept, but the widget's layer is
                // changed again either way.
                if (!focusUI.ContainsKey(id + i))
                {
                    focusUI.Add(id + i, new focusData(target));
                }

                // Moves only the widget itself to the Tutorial layer; its children keep their
                // layers.
                ChangeEventMask(target, true);
            }
        }

        return true;
    }

    /// <summary>
    /// NGUI의 ignoreRayCast를 대체
    /// </summary>
    /// <param name="id">연출 포커스 아이디</param>
    /// <param name="targetPopupName">대상 UI가 존재하는 팝업 이름</param>
    /// <param name="targetSubObjectName">대상 UI의 윗계층 이름(없으면 NULL)</param>
    /// <param name="enableUINames">사용성을 열어 줄 UI 이름들(Extrnal Tutrial Parsing 결과가 아님)</param>
    /// <param name="ignoreUINames">사용성을 닫을 UI 이름들(Extrnal Tutrial Parsing 결과가 아님)</param>
    /// <param name="autoResotre">최종포커스 UI 트루값에서만 사용되며 해당 UI 포커스 해제시 포커스의 타겟 UI이름으로 touch 호출여부</param>
    /// <param name="dimmedRefresh">디밍UI의 무조건 보여짐(false) or UI 뎁스 체크에 따라 보여짐(true)</param>
    public bool FocusUI(int id, string targetPopupName, string targetSubObjectName, string[] enableUINames, string[] ignoreUINames, bool autoResotre, bool dimmedRefresh)
    {
        // The base id must be free; any existing entry at id rejects the whole call.
        if (focusUI == null)
            focusUI = new Dictionary<int, focusData>();

        // Only id itself is checked; the later ids id + 1 and upward are added with
        // Dictionary.Add, which throws if one already exists, so base ids need gaps at least as
        // wide as the name arrays.
        if (focusUI.ContainsKey(id))
        {
            return false;
        }

        GameObject findPopupObject = null;

        // Same fallback as GetTarget: no open popup and no in-game UI means failure before any
        // dimming.
        if (!_TryFindTargetPopup(targetPopupName, out findPopupObject))
        {
            // As in GetTarget, a missing inGameUI means the target cannot be found.
            if (Singleton<GameManager>.Instance.inGameUI == null)
                return false;
            findPopupObject = _GetChildObj(Singleton<GameManager>.Instance.inGameUI.UIAnchor, null, targetPopupName);
            if (findPopupObject == null)
                return false;
        }

        // The dim is shown before any widget is raised; with dimmedRefresh the counter first grows
        // by 5 and the dim takes that depth.
        ActiveDimmed(true, dimmedRefresh);

        bool returnValue = false;

        // With no names the dim stays shown and the result is false.
        if (enableUINames != null && 0 < enableUINames.Length)
        {
            for (int i = 0; i < enableUINames.Length; ++i)
            {
                var target = _GetChildObj(findPopupObject, targetSubObjectName, enableUINames[i]);
                if (null == target)
                    continue;

                // Each found widget gets its own id + i record; the result is true once any widget
                // is focused, and false if none was found.
                returnValue = FocusUI(id + i, target);
            }
        }

        // Names that were not found are skipped without affecting the result.
        return returnValue;
    }

    /// <summary>
    /// Touch Blocker를 대체
    /// </summary>
    /// <param name="id">연출 포커스 아이디</param>
    /// <param name="targetUI">대상 UI</param>
    public bool FocusUI(int id, GameObject targetUI)
    {
        // Extra gap above the counter, added on top of _tutorialDepth on each focus.
        int panelOffset = 10;

        UIPanel targetPanel = targetUI.GetComponent<UIPanel>();
        bool havePanel = true;
        // A panel is added when the widget has none so it can get its own depth; havePanel records
        // this so the reset destroys the added panel instead of restoring a depth.
        if (null == targetPanel)
        {
            targetPanel = targetUI.AddComponent<UIPanel>();

            havePanel = false;
        }

        // Saved so ResetFocusUI can restore it; for a newly added panel this is that panel's
        // initial depth.
        int prevDepth = targetPanel.depth;
        // The nearest UIPanel above the widget sets the lower bound: the focus depth must exceed
        // it by at least 1.
        UIPanel parentPanel = NGUITools.FindInParents<UIPanel>(targetUI.transform.parent);
        int baseDepth = parentPanel.depth + 1;

        // Each focus raises the counter by 15, e.g. 10000 to 10015.
        _tutorial_current_depth = _tutorial_current_depth + _tutorialDepth + panelOffset;

        TutorialBase playingTutorialBase = Singleton<TutorialManager>.Instance.PlayingBase;

        int dialogDepth = _tutorial_current_depth;
        // When the playing tutorial asks for depth checks, the focus goes at least 10 above that
        // tutorial's own panel, e.g. panel 10100 gives 10110.
        if (playingTutorialBase != null && playingTutorialBase.IncludeDepthCheck)
        {
            dialogDepth = (playingTutorialBase.GetComponent<UIPanel>().depth + panelOffset > dialogDepth) ? playingTutorialBase.GetComponent<UIPanel>().depth + panelOffset : dialogDepth;
        }
        // Takes the larger of dialogue depth and parent depth + 1, e.g. counter 10015 under a
        // parent panel at 20000 gives 20001; the counter itself moves to this value.
        _tutorial_current_depth = dialogDepth > baseDepth ? dialogDepth : baseDepth;

        // The widget's panel now matches the counter, which is how ResetFocusUI later spots the
        // topmost focus.
        targetPanel.depth = _tutorial_current_depth;

        bool activeTargetObject = targetUI.activeSelf;
        targetUI.SetActive(activeTargetObject);

        // Dictionary.Add throws if id is taken; the string-based FocusUI only checks its base id.
        focusUI.Add(id, new focusData(targetUI, prevDepth, havePanel, false));

        ChangeEventMask(targetUI, true);

        // Re-runs Start on every UIWidget under the widget through NGUITools.ExecuteAll, after the
        // panel and depth change.
        NGUITools.ExecuteAll<UIWidget>(targetUI, "Start");

        return true;
    }

    /// <summary>
    /// 포커스 오브젝트의 하위에 달린 오브젝트 레이어 변경처리(유니티 레이어 Playmaker Actions)
    /// </summary>
    /// <param name="target">변경할 오브젝트</param>
    /// <param name="toTutorial">로컬 이벤트 마스크를 Tutorial로 바꾸거나</param>
    public void ChangeEventMask(GameObject target, bool toTutorial)
    {
        // Layer names are resolved at call time; only the given object's layer changes, not its
        // children's.
        target.layer = LayerMask.NameToLayer((toTutorial == true) ? "Tutorial" : "NGUI");
    }

    /// <summary>
    /// 팝업 오브젝트를 찾습니다.
    /// </summary>
    /// <param name="targetPopupName">팝업 이름</param>
    /// <param name="target">타겟값</param>
    bool _TryFindTargetPopup(string targetPopupName, out GameObject target)
    {
        // 전역 오브젝트 or 팝업을 통해 인스턴사이즈 된 오브젝트
        target = null;

        // Null or empty names fail at once, which sends callers to the in-game UI fallback.
        if (string.IsNullOrEmpty(targetPopupName))
            return false;

        // The open-popup check runs before the object lookup.
        if (!IsShowedPopup(targetPopupName))
            return false;

        // The out value is set here even if the popup later turns out inactive.
        target = Singleton<CEO>.Instance.popupManager.GetOpenedPopupObject(targetPopupName);

        if (null == target)
            return false;

        // An opened but inactive popup object returns false while target stays set.
        return target.activeSelf;
    }

    /// <summary>
    /// 포커스 UI를 초기상태로 복원
    /// </summary>
    /// <param name="id">포커스 아이디</param>  
    public void ResetFocusUI(int id)
    {
        // Unknown ids and an uninitialized dictionary are ignored.
        if (null == focusUI || !focusUI.ContainsKey(id))
            return;

        focusData restoreUI = focusUI[id];
        // Layer-only records from LayerToTutorial put the widget back on the NGUI layer; no depth
        // work is done for them.
        if (restoreUI.isChangeLayerData == true)
        {
            // ChangeLayerData는 포커스(깜박이 강조) 진행이 아닌 ChangeMask만 진행
            if (restoreUI.target != null)
            {
                ChangeEventMask(restoreUI.target, false);
            }

            focusUI.Remove(id);
            return;
        }

        int currentDepth = 0;
        // A destroyed target has nothing to restore, so the counter drops by 5 and the record is
        // dropped.
        if (null == restoreUI.target || restoreUI == null)
        {
            _tutorial_current_depth -= _tutorialDepth;
            focusUI.Remove(id);
            return;
        }

        try
        {
            // A panel the widget already had gets its saved depth back; currentDepth keeps the
            // depth it had while focused.
            if (restoreUI.havePanel == true)
            {
                UIPanel findPanel = restoreUI.target.GetComponent<UIPanel>();
                currentDepth = findPanel.depth;
                findPanel.depth = restoreUI.prevDepth;
            }
            else
            {
                // A panel added by FocusUI is removed at once with DestroyImmediate; currentDepth
                // then stays 0, so the counter is not lowered below.
                UIPanel destroyPanel = restoreUI.target.GetComponent<UIPanel>();
                GameObject.DestroyImmediate(destroyPanel);
            }
        }
        catch
        {
            // If the restore throws, the counter still drops by 5 and the record is dropped, but
            // the widget's layer is left as is.
            _tutorial_current_depth -= _tutorialDepth;
            focusUI.Remove(id);
            return;
        }

        // Only the topmost focus lowers the counter: example counter 10015 and widget panel 10015
        // gives 10010; a lower widget leaves it unchanged.
        if (currentDepth == _tutorial_current_depth)
        {
            _tutorial_current_depth -= _tutorialDepth;
        }

        ChangeEventMask(restoreUI.target, false);
        focusUI.Remove(id);
    }

    /// <summary>
    /// Name search: widget is looked up under parent, or under the first object named target when
    /// target is given.
    /// </summary>
    private GameObject _GetChildObj(GameObject parent, string target, string widget)
    {
        if (parent == null)
            return null;

        // Recursion with an empty target: first find target under parent, then find widget under
        // that object.
        if (!string.IsNullOrEmpty(target))
        {
            var targetObject = _GetChildObj(parent, string.Empty, target);
            // Once target is found, a miss inside it returns null with no wider search; only when
            // target itself is missing does the search fall through to the whole parent.
            if (targetObject != null)
                return _GetChildObj(targetObject, string.Empty, widget);
        }

        // Includes inactive objects and the parent itself; the first name match in the returned
        // order wins, so duplicate names resolve to the first one found.
        var allChildren = parent.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < allChildren.Length; i++)
        {
            if (allChildren[i].name == widget)
            {
                return allChildren[i].gameObject;
            }
        }

        return null;
    }

    /// <summary>
    /// 해당 팝업이 열려 있는지 체크함
    /// </summary>
    /// <param name="popupName">팝업 이름</param>
    /// <returns>팝업 오픈여부</returns>
    public bool IsShowedPopup(string popupName)
    {
        // Forwards to the CEO singleton's IsOpenedPopup.
        return Singleton<CEO>.Instance.IsOpenedPopup(popupName);
    }

    /// <summary>
    /// 대화UI를 아에 오픈(종료 콜백에 디밍삭제 넣어줌)하는 타입
    /// </summary>
    /// <param name="dialogueID">다이얼로그 ID</param>
    /// <param name="isAutoFinish">자동종료 적용여부</param>
    /// <param name="duration">자동종료 시간</param>
    /// <param name="eventName">실행 이벤트</param>
    /// <param name="callBackEnd1">팝업완료 콜백1</param>
    /// <param name="callBackEnd2">팝업완료 콜백2</param>
    public void ShowDialogue(int dialogueID, bool isAutoFinish, float duration, string eventName, Action<PopupBase> callBackEnd1 = null, Action callBackEnd2 = null)
    {
        // Shared by both callbacks below through the closure, so the close callback restores the
        // depth saved by the open callback.
        int prevDepth = -1;
        // The table is keyed by uint, so the int id is cast.
        var dialogueNode = Singleton<CSVManager>.Instance.storyDialogueTable.GetDialogueNode((uint)dialogueID);
        if (dialogueNode == null)
        {
            Debug.LogErrorFormat("ID : {0} 다이얼로그가 존재하지 안습니다.", dialogueID);

            // A missing dialogue still fires eventName, so a tutorial waiting on it can go on.
            if (eventName != null)
                Singleton.Singleton<TutorialManager>.Instance.SendEvent(eventName);

            return;
        }

        // duration is only passed on when isAutoFinish is set.
        if (isAutoFinish)
            dialogueNode.SetAutoData(duration);

        if (dialogueNode == null)
        {
            Debug.LogErrorFormat("Invalid Story Dialogue ID : {0}", dialogueID);
        }

        // Opens StoryDialoguePopup with the node; the first callback runs on open and the second
        // on close.
        PopupManager.Open<StoryDialoguePopup>(dialogueNode
            , (popup) =>
            {
                // Open
                GameObject go = StoryDialoguePopup.instance.gameObject;
                UIPanel panel = go.GetComponent<UIPanel>();

                // The popup goes 10 above the tutorial counter, e.g. 10010 after Init, so it
                // covers focused widgets.
                prevDepth = panel.depth;
                panel.depth = this._tutorial_current_depth + 10;
            }
            , (popup) =>
            {
                // Close
                GameObject go = StoryDialoguePopup.instance.gameObject;
                // Original depth is put back before user callbacks run.
                go.GetComponent<UIPanel>().depth = prevDepth;

                if (callBackEnd1 != null)
                    callBackEnd1(popup);

                if (callBackEnd2 != null)
                    callBackEnd2();

                // The tutorial event fires last, after both callbacks.
                if (eventName != null)
                    Singleton.Singleton<TutorialManager>.Instance.SendEvent(eventName);
            }
        );
    }

    /// <summary>
    /// Shows or hides the dim; with refresh it also raises the counter by 5 and places the dim at
    /// that depth.
    /// </summary>
    public void ActiveDimmed(bool active, bool refresh = false)
    {
        if (active)
        {
            // With refresh, e.g. 10000 becomes 10005; without it the counter is unchanged.
            _tutorial_current_depth = (refresh) ? (_tutorial_current_depth += _tutorialDepth) : _tutorial_current_depth;
            // -1 tells ShowUI to leave the dim's depth and the money bar as they are.
            ShowUI((refresh) ? _tutorial_current_depth : -1);
        }
        else
        {
            HideUI();
        }
    }

    /// <summary>
    /// 디밍(붉은 네모)을 보여준다.
    /// </summary>
    public void ShowUI(int depth = -1)
    {
        // The dim prefab is loaded and instantiated only on first use; a missing prefab returns
        // without showing anything.
        if (null == _dimmedObject)
        {
            GameObject prefab = Singleton<ResourceManager>.Instance.LoadAsset<GameObject>("tutorial__tutorialflows__00global", "TutorialDimmedUI");
            if (null == prefab)
                return;

            _dimmedObject = GameObject.Instantiate(prefab) as GameObject;
            // Placed under the tutorial anchor with unit scale, reused on every later call.
            _dimmedObject.transform.parent = _tutorialObjParent.transform;
            _dimmedObject.transform.localScale = Vector3.one;
        }

        // 포커스 UI들 뎁스를 먼저 그림 조정 하고 테두리를 보여준다.
        _dimmedObject.SetActive(true);

        // Any negative depth skips depth work and only shows the dim.
        if (0 <= depth)
        {
            // 디밍의 뎁스 경계선을 맞춘다.
            UIPanel dimmedPanel = _dimmedObject.GetComponent<UIPanel>();

            // The money bar panel is looked up only while the popup is open and cached on the
            // first such call.
            if (PopupManager.IsOpendPopup("MoneyBarPopup"))
            {
                if (moneybarPanel == null)
                {
                    GameObject moneybar = Singleton<CEO>.Instance.popupManager.GetOpenedPopupObject("MoneyBarPopup");
                    moneybarPanel = moneybar.GetComponent<UIPanel>();
                }
            }
            else
            {
                // Clearing the cache when the popup is closed keeps a stale panel from being
                // changed.
                moneybarPanel = null;
            }

            if (dimmedPanel != null)
            {
                // Example: depth 10005 puts the dim at 10005 and the money bar at 10004, just
                // under it.
                dimmedPanel.depth = depth;

                if (moneybarPanel != null)
                {
                    // The money bar is only moved when the dim has a UIPanel.
                    moneybarPanel.depth = depth - 1;
                }
            }
        }
    }

    /// <summary>
    /// 디밍(붉은 네모)을 숨겨준다.
    /// 튜토리얼이 끝난 후 Dimm을 강제로 숨겨야 한다.
    /// </summary>
    public void HideUI()
    {
        // Only hides the dim; its depth and the counter stay as they are.
        if (null != _dimmedObject)
        {
            _dimmedObject.SetActive(false);
        }
    }
    #region UI_Actions

    //BaseAction
    public enum UNIT_TYPE
    {
        CAR,
        PLAYER,
        GUN        
    }


    #endregion UI_Actions

    #region Game_Actions

    #region AI
    /// <summary>
    /// For every player of the team, turns the main shooter's AI object on or off; players or
    /// shooters that are null are skipped.
    /// </summary>
    public void ActivateAI(BATTLE_TEAM target, bool activate)
    {
        // GetPlayers returns a list; it is iterated by index.
        var players = Singleton<BattlePlayerManager>.Instance.GetPlayers(target);
        for (int i = 0; i < players.Count; i++)
        {
            var p = players[i];

            if (p != null)
            {
                var shooter = p.GetMainShooter();

                if (shooter != null)
                {
                    // The AI is switched by its GameObject's active state, not by a component
                    // flag.
                    shooter.AI.gameObject.SetActive(activate);
                }
            }
        }
    }

    /// <summary>
    /// Only the first player found for the team is changed; the second argument to SetAI is passed
    /// as true.
    /// </summary>
    public void ChangeTargetAI(BATTLE_TEAM target, CharType type, UNIT_AI_TYPE typeAI)
    {
        var player = Singleton<BattlePlayerManager>.Instance.GetAnyPlayer(target);
        if (player != null)
        {
            var unit = player.GetUnit(type);
            if (unit != null)
            {
                unit.SetAI(typeAI, true);
            }
        }
    }

    /// <summary>
    /// Sets customSkillFlag on an activated skill of the team's player; returns true only if
    /// player, skill manager and skill all exist.
    /// </summary>
    public bool TargetUseTutorialSkill(BATTLE_TEAM target, uint skillId)
    {
        MAFIA.Player player = Singleton<BattlePlayerManager>.Instance.GetAnyPlayer(target);
        
        if (player != null && player.skillManager != null)
        {
            mfSkillBase skill = player.skillManager.GetActivatedSkill(skillId);
            if (skill != null)
            {
                skill.customSkillFlag = true;
                return true;
            }
        }

        return false;
    }
    #endregion AI

    #region Animations
    /// <summary>
    /// Only units that are ShooterBase can play a cutscene animation; other units return silently.
    /// </summary>
    public void ChangeTargetAnimation(BATTLE_TEAM target, CharType type, MafiaAnimationType customAnimation)
    {
        var player = Singleton<BattlePlayerManager>.Instance.GetAnyPlayer(target);
        if (player != null)
        {
            var unit = player.GetUnit(type);
            if (unit == null)
                return;

            ShooterBase shooter = unit as ShooterBase;
            if (shooter == null)
                return;

            shooter.mafiaAnimator.RunCutsceneAnimation(customAnimation);
        }
    }

    #endregion Animations

    #region Cameras
    /// <summary>
    /// true switches to the in-game camera; false points the cinematic camera at the MyMainCamera
    /// pivot.
    /// </summary>
    public void ChangeIngameCamera(bool isFPSCamera)
    {
        if (isFPSCamera)
        {
            Singleton<GameManager>.Instance.cameraManager.CallChangeCameraToIngameCamera();
        }
        else
        {
            // Only the pivot is set here; no cinematic animation is started.
            Singleton<GameManager>.Instance.cameraManager.SetCinematicCameraPivot(InGameCameraManager.CinematicCameraPivot.MyMainCamera);
        }
    }

    public void ForceChangeCinematicToIngameCamera()
    {
        Singleton<GameManager>.Instance.cameraManager.ForceChangeCinematicToIngameCamera();
    }

    /// <summary>
    /// Switches to the cinematic camera, picks the pivot for the team, then plays the animation, in
    /// that order.
    /// </summary>
    public void PlayCameraAnimation(BATTLE_TEAM target, CinematicCameraController.CameraAinmationType type)
    {
        Singleton<GameManager>.Instance.cameraManager.ChangeCameraToCinematicCamera();

        // The team enum is cast straight to the pivot enum, so their numeric values must line up.
        Singleton<GameManager>.Instance.cameraManager.SetCinematicCameraPivot((InGameCameraManager.CinematicCameraPivot)target);
        Singleton<GameManager>.Instance.cameraManager.PlayCinematicCameraAnimation(type);
    }
    #endregion Cameras

    #region Control_Battle
    /// <summary>
    /// Acts only in the PVE table battle; other battle managers ignore the call.
    /// </summary>
    public void GameStart(bool isDelay)
    {
        if (Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager is BattleSceneManager_PVE_TableBattle)
        {
            (Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager as BattleSceneManager_PVE_TableBattle).DelayBattle(isDelay);
        }
    }

    /// <summary>
    /// Only the PVE table battle network controller handles this; others ignore it.
    /// </summary>
    public void GameLoadingActivate()
    {
        if (Singleton<GameManager>.Instance.battleSceneManagerHolder.GameSceneNetCtrl is NetController_PVE_TableBattle)
        {
            (Singleton<GameManager>.Instance.battleSceneManagerHolder.GameSceneNetCtrl as NetController_PVE_TableBattle).DelayLoadingDeactivate();
        }
    }

    /// <summary>
    /// No null checks: inGameUI, fireUI and aimButton must exist during battle.
    /// </summary>
    public float GetDistUserAimMoving()
    {
        return Singleton<GameManager>.Instance.inGameUI.fireUI.aimButton.GetDragDistSqr();
    }

    public Vector2 GetVectorUserAimMoving()
    {
        return Singleton<GameManager>.Instance.inGameUI.fireUI.aimButton.GetDragVector();
    }

    /// <summary>
    /// Same effect as GameStart but via an as-cast; other manager types do nothing.
    /// </summary>
    public void DelayTutorialBattle(bool delay)
    {
        var battleSceneManager = Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager;

        BattleSceneManager_PVE_TableBattle manager = battleSceneManager as BattleSceneManager_PVE_TableBattle;
        if (manager != null)
        {
            manager.DelayBattle(delay);
        }
    }

    /// <summary>
    /// Reports DIE when the user's player or main shooter is missing, so callers see a defeated
    /// state rather than null.
    /// </summary>
    public STATE_BASE GetNowUserMainShooterState()
    {   
        Player player = Singleton<BattlePlayerManager>.Instance.GetMyPlayer();
        if (player == null)
        {
            return SHOOTER_STATE.DIE;
        }
        
        var mainShooter = player.GetMainShooter();    
        if(mainShooter == null)
        {
            return SHOOTER_STATE.DIE;
        }

        return mainShooter.commander.stateData.state;
    }
    #endregion Control_Battle

    #region Control_GameUI      
    /// <summary>
    /// Ten flags are passed in this exact order to ForceShowInGameUI.
    /// </summary>
    public void ShowInGameUI(bool hp, bool fire, bool skill, bool gun, bool character, bool throwbtn, bool charging, bool menu, bool pve, bool swap)
    {
        Singleton.Singleton<GameManager>.Instance.inGameUI.ForceShowInGameUI(hp, fire, skill, gun, character, throwbtn, charging, menu, pve, swap);
    }

    /// <summary>
    /// 인게임 UI 설정 초기값으로 되돌리기
    /// ShowInGameUI를 이용하여 보이지 않게 한 UI들을 다시 보이도록 설정합니다.
    /// </summary>
    public void SetAllInGameUI()
    {
        // Reverses ShowInGameUI by asking the in-game UI to show all parts.
        Singleton.Singleton<GameManager>.Instance.inGameUI.ShowInGameUI(true);
    }

    #endregion Control_GameUI

    #region Control_DynamicUI

    //BaseAction - Base Finger Action
    /// <summary>
    /// 포물선 UI 활성화
    /// </summary>
    public void CreateAimControlUI()
    {
        // Created only once; later calls just reset the existing guide.
        if (null == _aimcontrol)
        {
            GameObject prefab = Singleton<ResourceManager>.Instance.LoadAsset<GameObject>("tutorial", "ControlArrow");
            if (null == prefab)
                return;

            GameObject createObject = GameObject.Instantiate(prefab) as GameObject;
            _aimcontrol = createObject.GetComponent<AimControlGuide>();
            _aimcontrol.transform.parent = _tutorialObjParent.transform;
            _aimcontrol.transform.localPosition = Vector3.zero;
            _aimcontrol.transform.localScale = Vector3.one;

            // Depth is taken from the counter at creation and not updated later.
            _aimcontrol.GetComponent<UIPanel>().depth = _tutorial_current_depth;
            _aimcontrol.gameObject.SetActive(true);
        }

        // Every call resets the guide, new or reused.
        _aimcontrol.OnReset();
    }

    public void DestroyAimControlUI()
    {
        if (null != _aimcontrol)
        {
            // Clearing the field lets the next CreateAimControlUI build a fresh guide.
            GameObject.Destroy(_aimcontrol.gameObject);
            _aimcontrol = null;
        }
    }

    #endregion Control_DynamicUI

    #region Control_Particle
    /// <summary>
    /// Spawns the prefab on the team's unit of the given type at the chosen position; a missing
    /// player or unit spawns nothing.
    /// </summary>
    public void CreateFX(MAFIA.BATTLE_TEAM target, MAFIA.CharType type, BATTLE_EFFECT_POSITION_TYPE positionType, GameObject prefab)
    {
        MAFIA.Player player = Singleton<BattlePlayerManager>.Instance.GetAnyPlayer(target);

        if (player != null)
        {
            var unitObj = player.GetUnit(type);

            if (unitObj == null)
                return;

            //Create Effect
            Singleton<FXCreator>.Instance.CreateEffect(unitObj, positionType, prefab);
        }
    }

    #endregion Control_Particle

    #region Control_Skill
    /// <summary>
    /// Marks an activated skill of the team's player with customSkillFlag; nothing happens if the
    /// skill is not active.
    /// </summary>
    public void UseAISkill(BATTLE_TEAM target, uint skillId)
    {
        MAFIA.Player player = Singleton<BattlePlayerManager>.Instance.GetAnyPlayer(target);

        if (player != null)
        {
            mfSkillBase skill = player.skillManager.GetActivatedSkill(skillId);
            
            if (skill != null)
            {
                skill.customSkillFlag = true;
            }
        }
    }
    #endregion Control_Skill
    #endregion Game_Actions

    /// <summary>
    /// Sums damage taken (max HP minus current HP) by the first enemy's shooter and/or car.
    /// </summary>
    public float GetDamage(bool addShooter, bool addCar)
    {
        // Example: shooter 100/70 and car 200/150 give 30 + 50 = 80.
        float curdamage = 0f;

        try
        {
            // Any exception, such as a missing enemy or unit, is swallowed and the sum gathered so
            // far is returned; if the car lookup fails after the shooter, only 30 is returned.
            var enemy = Singleton<BattlePlayerManager>.Instance.GetFirstEnemyPlayer();
            if (addShooter)
            {
                var shooter = enemy.GetUnit(CharType.Shooter00);

                curdamage += shooter.health.maxHP - shooter.health.currentHP;
            }

            if (addCar)
            {
                var car = enemy.GetUnit(CharType.Car);

                curdamage += car.health.maxHP - car.health.currentHP;
            }
        }
        catch (Exception)
        {
        }

        return curdamage;
    }

    /// <summary>
    /// Sets skillButtonLock only in the PVE table battle; a missing holder or manager returns
    /// early.
    /// </summary>
    public void SetThrowSkillButton(bool _lock)
    {
        if (Singleton<GameManager>.Instance.battleSceneManagerHolder == null ||
            Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager == null)
        {
            return;
        }

        if (Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager is BattleSceneManager_PVE_TableBattle)
        {
            (Singleton<GameManager>.Instance.battleSceneManagerHolder.GetManager as BattleSceneManager_PVE_TableBattle).skillButtonLock = _lock;
        }
    }

    /// <summary>
    /// 패널 내오프셋 변화 호출 함수
    /// </summary>
    /// <param name="id">Restore(버튼 초기화) 구분 </param>
    /// <param name="targetPopupName">팝업(객체) 이름</param>
    /// <param name="targetSubObjectName">하위 객체(버튼) 이름</param>
    /// <param name="targetName">최종 타겟 이름</param>
    /// <param name="offset_Position">오프셋 위치</param>
    /// <param name="Rotation">회전 위치</param>
    /// <param name="SupplyUIName">가이드 UI 이름</param>
    public void ShowGuideUI(
        string id,
        string targetPopupName,
        string targetSubObjectName,
        string targetName,
        string eventName,
        Vector3 offset_position,
        Vector3 Rotation,
        string SupplyUIName)
    {
        // Guides are keyed by string id in _uiSet; a repeated id is logged and ignored.
        if (_uiSet == null)
            _uiSet = new Dictionary<string, FocusData>();

        if (_uiSet.ContainsKey(id))
        {
            Debug.Log(string.Format("해당 id({0})는 이미 존재합니다", id));
            return;
        }

        // An unresolved target stops here and nothing is registered.
        GameObject target = GetTarget(targetPopupName, targetSubObjectName, targetName);
        if (!target)
            return;


        FocusData focusData = new FocusData();
        focusData.target = target;
        // A null or empty SupplyUIName creates no guide, so the next check drops the entry.
        if (!string.IsNullOrEmpty(SupplyUIName))
        {
            _CreateTutorialGuideUI(focusData, focusData.target, offset_position, Rotation, SupplyUIName);
        }
        // A record is stored only when a guide object exists, so RestoreUI always has something to
        // destroy.
        if (focusData.guideUI == null)
            return;
        focusData.id = id;
        // Removed later by RestoreUI(id) or DestroyFocusSupplyUI(id).
        _uiSet.Add(focusData.id, focusData);
    }

    /// <summary>
    /// 패널 내 오프셋 가이드 UI 생성
    /// </summary>
    /// <param name="targetUI">대상 UI(마스터 오브젝트)</param>
    /// <param name="offset_position">Position Offset</param>
    /// <param name="Rotation">Rotatation Offset</param>
    /// <param name="SupplyUIName">UI 명</param>
    void _CreateTutorialGuideUI(FocusData createdObject, GameObject targetUI, Vector3 offset_position, Vector3 Rotation, string SupplyUIName)
    {
        // Fills createdObject.guideUI on success; the caller checks that field to tell success
        // from failure.
        if (SupplyUIName == null)
            return;

        GameObject targetGuide = _CreateObject(targetUI, offset_position, Rotation, SupplyUIName);
        if (null == targetGuide)
            return;

        try
        {
            // The guide always goes one above the target's panel, e.g. 50 gives 51; a target
            // without a UIPanel throws into the fallback.
            int depth = targetUI.GetComponent<UIPanel>().depth;

            depth++;

            targetGuide.GetComponent<UIPanel>().depth = depth;
            targetGuide.SetActive(false);
            targetGuide.SetActive(true);
        }
        catch
        {
            // Fallback depth is the counter plus 5; unlike the tooltip path, the guide is kept.
            targetGuide.GetComponent<UIPanel>().depth = _tutorial_current_depth + _tutorialDepth;
            targetGuide.SetActive(false);
            targetGuide.SetActive(true);
        }

        // Set on both the normal and the fallback path.
        createdObject.guideUI = targetGuide;
    }

    /// <summary>
    /// Destroys the guide, handles the stored panel, then forgets the id.
    /// </summary>
    public void RestoreUI(string id)
    {
        if (_uiSet.ContainsKey(id))
        {
            // Guide removal runs before panel handling; both read the same record.
            _DestoryGuideUI(_uiSet[id]);
            _DestroyButtonScript(_uiSet[id]);
            _uiSet.Remove(id);
        }
    }

    void _DestoryGuideUI(FocusData target)
    {
        if (null != target.guideUI)
        {
            GameObject.Destroy(target.guideUI);
        }
    }

    void _DestroyButtonScript(FocusData target)
    {
        // When the panel was not the target's own, the stored panel object is destroyed; otherwise
        // its saved depth is put back.
        if (!target.havePanel)
        {
            GameObject.Destroy(target.panel);
        }
        else if (null != target.panel)
        {
            target.panel.depth = target.prevDepth;
        }
    }

    /// <summary>
    /// Record for one focused widget; isChangeLayerData tells a layer-only entry apart from a
    /// depth-raised one.
    /// </summary>
    public class focusData
    {
        public GameObject target;
        public int prevDepth;

        public bool havePanel;
        public bool isAutoRestore;
        public bool isChangeLayerData;

        /// <summary>
        /// Layer-only form used by LayerToTutorial; reset only puts the layer back.
        /// </summary>
        public focusData(GameObject _target)
        {
            target = _target;
            isChangeLayerData = true;
        }

        /// <summary>
        /// Full form used by FocusUI with the depth to restore and whether the panel was the
        /// widget's own.
        /// </summary>
        public focusData(GameObject _target, int _prevDepth, bool _havePanel, bool _isAutoRestore)
        {
            target = _target;
            prevDepth = _prevDepth;

            havePanel = _havePanel;
            isAutoRestore = _isAutoRestore;
            isChangeLayerData = false;
        }

        public focusData()
        {
            target = null;
            prevDepth = 0;

            havePanel = false;
            isAutoRestore = false;
            isChangeLayerData = false;
        }
    }

    /// <summary>
    /// Record for one ShowGuideUI guide; RestoreUI reads guideUI, havePanel, panel and prevDepth
    /// from it.
    /// </summary>
    public class FocusData
    {
        public string id;
        public GameObject target;
        public GameObject guideUI;

        public int prevDepth;

        public bool havePanel;

        public UIButton button;
        public UIPanel panel;

        public FocusData()
        {

        }
    }

    /// <summary>
    /// Returns false only when no cutscene master data exists for the id; otherwise the cutscene is
    /// started and true is returned.
    /// </summary>
    public bool PlayCutScene(uint cutsceneID, Action<PopupBase> callbackOpen = null, Action<PopupBase> callbackClose = null)
    {
        var cutsceneMasterData = MasterTable.Instance.GetMasterStoryCutSceneInfo(cutsceneID);
        if (cutsceneMasterData == null)
        {
            return false;
        }

        // Prefab and bundle names come from master data; both callbacks are passed through
        // unchanged.
        Singleton<ScenarioManager>.Instance.PlayCutScene(cutsceneMasterData.Prefab, cutsceneMasterData.AssetBundle, callbackOpen, callbackClose, false);

        return true;
    }

    #region Play_EventWatcher
    #region _Shoot_Callbacks_
    /// <summary>
    /// 플레이어의 Hit 연출 콜백을 등록함.
    /// </summary>
    public void RegistHitPointCallback(Action<object> callback)
    {
        // Uses the user player's Shooter00; it must be a Shooter for anything to be registered.
        MAFIA.Player myPlayer = Singleton<BattlePlayerManager>.Instance.GetUserPlayer();
        Shooter shooter = myPlayer.GetUnit(CharType.Shooter00) as Shooter;
        
        if (shooter != null)
        {
            // The same callback goes on both head and engine hits, on the gun selected at this
            // moment only.
            shooter.gunManager.selectedGun.eventCallbackHandler.AddEvent(BATTLE_EVENT_TYPE.HIT_HEAD, callback);
            shooter.gunManager.selectedGun.eventCallbackHandler.AddEvent(BATTLE_EVENT_TYPE.HIT_ENGINE, callback);
        }
    }
    /// <summary>
    /// 플레이어의 Hit 연출 콜백을 삭제함.
    /// </summary>
    public void UnregistHitPointCallback(Action<object> callback)
    {
        // Erases from the gun selected now, so it must still be the gun used at registration.
        MAFIA.Player myPlayer = Singleton<BattlePlayerManager>.Instance.GetUserPlayer();
        Shooter shooter = myPlayer.GetUnit(CharType.Shooter00) as Shooter;
        
        if (shooter != null)
        {
            shooter.gunManager.selectedGun.eventCallbackHandler.EraseEvent(BATTLE_EVENT_TYPE.HIT_HEAD, callback);
            shooter.gunManager.selectedGun.eventCallbackHandler.EraseEvent(BATTLE_EVENT_TYPE.HIT_ENGINE, callback);
        }
    }

    /// <summary>
    /// 해당 유닛의 HP가 변했는지 체크함.
    /// </summary>
    public void RegistDamagedCallback(int unitID)
    {
        // Hooks the private HP-change handler on the unit with this id; an unknown id does
        // nothing.
        Unit unit = Singleton<BattlePlayerManager>.Instance.GetUnit(unitID);        
        if (unit != null)
        {
            unit.eventCallbackHandler.AddEvent(BATTLE_EVENT_TYPE.UNIT_HP_CHANGED, _OnChangedUnitHP);
        }
    }

    /// <summary>
    /// 해당 유닛의 HP가 변했는지 체크함.
    /// </summary>
    public void UnregistDamagedCallback(int unitID)
    {
        Unit unit = Singleton<BattlePlayerManager>.Instance.GetUnit(unitID);
        
        if (unit != null)
        {
            unit.eventCallbackHandler.EraseEvent(BATTLE_EVENT_TYPE.UNIT_HP_CHANGED, _OnChangedUnitHP);
        }
    }

    /// <summary>
    /// HP 변화시 체크하는 함수.
    /// </summary>
    void _OnChangedUnitHP(object dHP)
    {

    }
    #endregion _Shoot_Callbacks_

    #region _Car_Callbacks_
    // Car Damaged할때 CarUI의 변화를 감지함.
    public void RegistCarDamagedLevelCallback(BATTLE_EVENT_TYPE type, Action<object> callback)
    {
        // Watches the first enemy's car for the given event type; nothing is registered if that
        // unit is not a MafiaCar.
        MAFIA.Player enemy = Singleton<BattlePlayerManager>.Instance.GetFirstEnemyPlayer();      
        MafiaCar car = enemy.GetUnit(CharType.Car) as MafiaCar;
        
        if (car != null)
        {
            car.eventCallbackHandler.AddEvent(type, callback);
        }
    }

    /// <summary>
    /// Must get the same type and callback that were registered to erase them.
    /// </summary>
    public void UnregistCarDamagedLevelCallback(BATTLE_EVENT_TYPE type, Action<object> callback)
    {
        Player enemy = Singleton<BattlePlayerManager>.Instance.GetFirstEnemyPlayer();        
        var car = enemy.GetUnit(CharType.Car) as MafiaCar;
        
        if (car != null)
        {
            car.eventCallbackHandler.EraseEvent(type, callback);
        }
    }
    #endregion _Car_Callbacks_
    #endregion Play_EventChecker

    /// <summary>
    /// 해당 오브젝트의 파츠(본)을 가져옴.
    /// </summary>
    public Transform GetEnemyPartTransform(MAFIA.UNIT_PART partType)
    {
        // Chooses the first enemy's shooter for shooter bones and its car for car parts.
        MAFIA.Player enemy = Singleton<BattlePlayerManager>.Instance.GetFirstEnemyPlayer();        
        Unit unit = null;

        switch (partType)
        {
            case UNIT_PART.SHOOTER_ROOTBONE:
            case UNIT_PART.SHOOTER_HEADBONE:
            case UNIT_PART.SHOOTER_RIGHTUPPERARM:
            case UNIT_PART.SHOOTER_RIGHTFOREARM:
            case UNIT_PART.SHOOTER_LEFTFOREARM:
            case UNIT_PART.SHOOTER_SPINEBONE:
            case UNIT_PART.SHOOTER_WEAPONBONE:
            case UNIT_PART.SHOOTER_WEAPONPARTBONE:
            case UNIT_PART.SHOOTER_WEAPONBONE_LEFT:
            case UNIT_PART.SHOOTER_WEAPONPARTBONE_LEFT:
                unit = enemy.GetUnit(CharType.Shooter00);
                break;

            case UNIT_PART.CAR_ENGINE:
            case UNIT_PART.CAR_TRUNK:
            case UNIT_PART.CAR_BODY:
                unit = enemy.GetUnit(CharType.Car);
                break;

            // Parts outside both groups return null without calling the player manager.
            default:
                return null;
        }

        // The chosen unit and part go to the player manager, which resolves the transform.
        return Singleton<BattlePlayerManager>.Instance.GetUnitPartTransform(unit, partType);
    }

    /// <summary>
    /// 해당 Shooter의 AI 데이터 값을 설정한다.
    /// </summary>
    public void SetShooterAIData(int unitId, SHOOTERAI_DATA_TYPE aiDataType, float value)
    {
        // Only shooters are changed; other unit types return early.
        Unit targetUnit = Singleton<BattlePlayerManager>.Instance.GetUnit(unitId);

        if (targetUnit.GetBattleObjectType() != BATTLE_OBJECT_TYPE.SHOOTER)
        {
            return;
        }

        Shooter targetShooter = targetUnit as Shooter;
        ShooterAI targetAI = targetShooter.AI as ShooterAI;
        if (targetAI != null)
        {
            // Only AGGRESSIVE is handled; other data types leave the AI unchanged.
            switch (aiDataType)
            {
                case SHOOTERAI_DATA_TYPE.AGGRESSIVE:
                    targetAI.shooterAIPersonalData.aggressiveness = value;
                    break;
            }
        }
    }

    /// <summary>
    /// 해당 UI 의 Transform을 가져온다.
    /// </summary>
    public Transform GetUITransform(INGAME_UI_TYPE uiType)
    {
        // Forwards the UI type to BattleFunctions and returns its transform.
        return BattleFunctions.GetUITranstorm(uiType);
    }
}
