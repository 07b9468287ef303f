/*
 * Drives scripted tutorials: it tracks each tutorial's server state, decides whether one may
 * start, spawns its prefab and steps through it, and reports start and end to the server. Init
 * builds the progress list and the not-completed list from LocalUserData and loads the asset data
 * that supplies the trigger list. Show either resumes a PLAYING tutorial through _Play or sends a
 * start request whose success calls Show again. NextTutorial advances the TutorialContainer until
 * it has no step left; TutorialLastStepEnd then sends the end request, and _DoneProcess tears
 * down, re-initialises and may chain into the next tutorial. Coroutines such as SyncProgress and
 * ForcedComplete mark tutorials complete on the server one at a time.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using MafiaPacket;
using MasterData;
using Singleton;

/// <summary>
/// 임시 방편 진행 관련 클래스
/// </summary>
public class TutorialProgress
{
    public TutorialID id;
    public TutorialState state;

    /// <summary>
    /// Stores the server's master id and status as enum casts; an integer outside the enum's range
    /// is kept as is.
    /// </summary>
    public TutorialProgress(MasterData.TutorialInfo info)
    {
        id = (TutorialID)info.tutorial_master_id;
        state = (TutorialState)info.tutorial_status;
    }
}


/// <summary>
/// 기획 튜토리얼을 담당하는 매니져
/// </summary>
public class TutorialManager : Singleton<TutorialManager>
{
    #region Variable

    /* 튜토리얼 on/off 여부
     * 서버에서 해줘야 하지만 임시로... */
    public bool TutorialActive = false;
    /// <summary>
    /// Read only by TutorialFlowSkip, which force-completes ids from 1 up to and including this
    /// value; INVALID or COUNT turns that off.
    /// </summary>
    public TutorialID ForcedTutorialFlowSkip = TutorialID.INVALID; // 지정하면 지정된 튜토리얼 이전 단계까지 플레이함.

    //데이터 레코드
    [SerializeField]
    private GameObject _tutorialObjParent = null;

    /// <summary>
    /// Callback for end and forced-complete flows; it receives the playing data, which is null in
    /// the forced path for an already cleared tutorial.
    /// </summary>
    private delegate void TutorialDelegate(MasterTutorialData data);

    /// <summary>
    /// Null until Init has loaded the asset data; CheckAvailable treats a null list as nothing
    /// available.
    /// </summary>
    public List<TutorialTriggerData> TriggerList
    {
        get
        {
            if (_TutorialAssetData == null) return null;
            return _TutorialAssetData.TriggerList;
        }
    }
    public JackInfo jackInfo
    {
        get
        {
            if (_TutorialAssetData == null) return null;
            return _TutorialAssetData.jackInfo;
        }
    }
    /// <summary>
    /// Created by Init before anything else there, so after any Init call it is non-null, even when
    /// the server sent no tutorial info.
    /// </summary>
    List<TutorialProgress> _tutorialProgressList = null;

    //재생용
    TutorialProgress _playTutorial = null;
    GameObject _playObject = null;
    MasterTutorialData _playData = null;
    TutorialContainer _playConatiner = null;
    /// <summary>
    /// Set while a start request is in flight so Show turns away another start until the server
    /// answers or errors.
    /// </summary>
    bool _RequestedStart = false;
    UICamera uicam = null;
    /// <summary>
    /// 플래이 중?
    /// </summary>
    /// <value></value>
    public bool isPlaying { get { return TutorialActive && (_playTutorial != null || null != _playObject); } }

    public bool IsForceTutorial
    {
        get
        {
            if (_playData == null) return false;
            return _playData.IsForced;
        }
    }
    /// <summary>
    /// Current step of the loaded container, or null when no container is loaded.
    /// </summary>
    public TutorialBase PlayingBase
    {
        get
        {
            if(_playConatiner!=null)
                return _playConatiner.CurrentTutorial;
            return null;
        }
    }
    
    public TutorialID PlayingTutorialID
    {
        get
        {
            return isPlaying ? _playData.eID : TutorialID.INVALID;
        }
    }

    //설정용

    TutorialAssetData _TutorialAssetData = null;

    #endregion

    #region Control
    /// <summary>
    /// Ids from 1 to COUNT-1 that the server has not marked CLEAR; rebuilt by Init and trimmed by
    /// each successful end request.
    /// </summary>
    List<TutorialID> _noneCompleteList = new List<TutorialID>();
    /// <summary>
    /// 초기화
    /// </summary>
    public void Init()
    {
        //튜토리얼 기록 얻기
        _tutorialProgressList = new List<TutorialProgress>();
        // Without server tutorial info it stops with an empty progress list, leaving the
        // not-completed list, the UI camera and the asset data untouched.
        if (Singleton<LocalUserData>.Instance.tutorialInfo == null) return;

        _noneCompleteList.Clear();
        // Starts at 1, so enum value 0 is never listed, and COUNT itself is excluded.
        for (int i = 1; i < (int)TutorialID.COUNT; i++)
        {
            _noneCompleteList.Add((TutorialID)i);
        }
        int state = (int)TutorialState.CLEAR;

        for (int i = 0; i < Singleton<LocalUserData>.Instance.tutorialInfo.Length; ++i)
        {
            _tutorialProgressList.Add(new TutorialProgress(Singleton<LocalUserData>.Instance.tutorialInfo[i]));
            // Only CLEAR entries leave the list; an id whose status is PLAYING or NONE, or that
            // has no entry at all, stays as not completed.
            if (state == Singleton<LocalUserData>.Instance.tutorialInfo[i].tutorial_status)
            {
                _noneCompleteList.Remove((TutorialID)Singleton<LocalUserData>.Instance.tutorialInfo[i].tutorial_master_id);
            }
        }
        if (null == uicam)
        {
            // Found by object name once and cached; ChangeEventMask depends on it.
            uicam = GameObject.Find("UICamera").GetComponent<UICamera>();
        }
        //리소스 로드
        if (_TutorialAssetData == null)
        {
            GameObject goData = null;

            // Loaded only on the first Init; the instance is parented under this manager, and its
            // TutorialAssetData component supplies TriggerList and jackInfo from then on.
            GameObject assetData =
                ResourceManager.Instance.LoadAsset<GameObject>("tutorial__tutorialflows__00global", "TutorialAssetData", LoadedAssetType.Tutorial);
            goData = GameObject.Instantiate(assetData);
            goData.transform.parent = transform;

            _TutorialAssetData = goData.GetComponent<TutorialAssetData>();
        }
    }

    /// <summary>
    /// 튜토리얼 진행중인 액션에게 이벤트를 보내기
    /// </summary>
    public void SendEvent(string eventName)
    {
        // Events that arrive while no container is loaded are dropped.
        if (null == _playConatiner)
        {
            return;
        }
        _playConatiner.SendEvent(eventName);
    }

    /// <summary>
    /// 튜토리얼 시작을 시도.
    /// </summary>
    /// <returns>성공여부</returns>
    public bool Show(TutorialID id)
    {
        // Both this and the pending-request check keep a second start from going through while one
        // tutorial is running or being requested.
        if (isPlaying)
        {
            return false;
        }
        if (_RequestedStart) {
            return false;
        }
        // Unknown ids give null from the table and a false result.
        MasterTutorialData data = Singleton<CSVManager>.Instance.tutorialTable.GetInfo((uint)id);
        if (data == null){return false;}

        // No entry means the server has no record for it yet, which leads to the new-tutorial
        // branch below.
        TutorialProgress progress = _tutorialProgressList.Find((TutorialProgress o) => o.id == data.eID);
        //완료된 튜토리얼이면 즉시 종료
        if(progress!=null && progress.state == TutorialState.CLEAR)
        {
            MafiaDebug.Debug.LogError(string.Format("[UNITY] 이미 완료된 튜토리얼입니다:ID : {0}, NICKNAME : {1}", data.eID, Singleton<LocalUserData>.Instance.user_nickname));
            return false;
        }
        //진행 가능한 튜토리얼인지 체크
        if (!CheckAvailable(data.eID)) { return false; }
        
        //진행 중이었던 튜토리얼
        if (progress != null && progress.state == TutorialState.PLAYING)
        {
            // Resuming: the server already has this tutorial as PLAYING, so it plays immediately
            // with no start request.
            _playTutorial = progress;
            _playData = data;
            bool succ = _Play(data.AssetBundleName, data.PrefabName);            
            if (succ) {//<< 실제 튜토리얼 진행 성공시
                // A successful resume also removes queued Products notifications.
                Singleton<NotificationManager>.Instance.RemoveNotificationDataFromQueue(NotificationPopupType.Products);
            }
            return succ;
        }
        else
        {//새로운 튜토리얼
            //튜토리얼 진행 요청
            _StartRequest(data);
            // Returns true once the request is sent; the success callback then calls Show again
            // for the same id.
            return true;
        }
    }

    /// <summary>
    /// 다음 튜토리얼 스탭으로 진행시킴.
    /// </summary>
    public void NextTutorial()
    {
        if (null != _playConatiner)
        {
            //컨테이너가 다음으로 넘어가지 않을 때만, 터미네이트
            if (_playConatiner.Next()) { return; }
            TutorialLastStepEnd();
        }
    }

    /// <summary>
    /// 튜토리얼 최종 스탭의 끝.
    /// </summary>
    public void TutorialLastStepEnd()
    {
        // With no progress entry held, teardown runs locally without an end request.
        if (_playTutorial == null)
        {
            _DoneProcess();
            return;
        }
        // A PLAYING entry is reported to the server first and teardown runs only in the success
        // callback; on a network error the end request restarts the game instead.
        if (_playTutorial.state == TutorialState.PLAYING)
        {
            _DoneTutorial((MasterTutorialData _playData) =>
            {
                _DoneProcess();
            });
        }
        else
            _DoneProcess();
    }
    /// <summary>
    /// 외부에서 명시적으로 튜토리얼을 종료.
    /// </summary>
    public void TutorialEnd()
    {
        // Sends the end request without a callback, so the container and prefab are not torn down
        // here; with no playing data nothing happens.
        _DoneTutorial();
    }
    #endregion

    #region Event
    /// <summary>
    /// 튜토리얼이 진행 가능한지 여부를 리턴한다.
    /// </summary>
    public bool CheckAvailable(TutorialID id)
    {        
        // Nothing is available while tutorials are switched off or before Init has loaded the
        // trigger list.
        if (!TutorialActive || TriggerList == null) return false;

        // A trigger entry can name a contents guide; with no entry, or no guide found, the unlock
        // check counts as passed.
        TutorialTriggerData TriggerData = TriggerList.Find(o => o.ID == id);        
        MasterContentsGuide guide = null;
        if(TriggerData != null)
            Singleton<CSVManager>.Instance.contentsGuideTable.FindData(out guide,TriggerData.ContentsGuideID);
        bool checkContentsUnlock = (guide == null ? true : MasterDataExtension.IsGuideAvailable(guide));

        // BATTLE_01 → BATTLE_02 → BATTLE_03 → ARMORY → BATTLE_04 → CHARACTER_CAR form a chain
        // where each needs the previous one CLEAR; for example, BATTLE_03 is available only once
        // BATTLE_02 is CLEAR and its guide, if any, is unlocked.
        if (id == TutorialID.BATTLE_02)
        {
            return GetState(TutorialID.BATTLE_01) == TutorialState.CLEAR&& checkContentsUnlock;
        }
        else if (id == TutorialID.BATTLE_03)
        {
            return GetState(TutorialID.BATTLE_02) == TutorialState.CLEAR && checkContentsUnlock;
        }
        else if (id == TutorialID.ARMORY)
        {
            return GetState(TutorialID.BATTLE_03) == TutorialState.CLEAR && checkContentsUnlock;
            
        }
        else if (id == TutorialID.BATTLE_04)
        {
            return GetState(TutorialID.ARMORY) == TutorialState.CLEAR && checkContentsUnlock;
            
        }
        else if (id == TutorialID.CHARACTER_CAR)
        {
            return GetState(TutorialID.BATTLE_04) == TutorialState.CLEAR && checkContentsUnlock;
            
        }
        else if (id == TutorialID.COSTUME)
        {
            return checkContentsUnlock;
        }
        else if (id == TutorialID.TALENT)
        {
            // TALENT also needs a nonzero talent point value.
            return (Singleton<LocalUserData>.Instance.user_talent_point != 0) &&
                checkContentsUnlock;
        }
        else if (id == TutorialID.STORY_MODE)
        {
            return checkContentsUnlock;
        }
        else if (id == TutorialID.STORY_REWARD)
        {
            // STORY_REWARD also needs a nonzero scenario star count.
            return Singleton<ScenarioManager>.Instance.StarCount != 0 &&
                checkContentsUnlock;
        }

        else if (id == TutorialID.SPONSOR_LEAGUE_OPEN)
        {
            return checkContentsUnlock;
        }

        else if (id == TutorialID.ADDON)
        {
            // ADDON also needs at least one gun addon entry.
            return (Singleton<LocalUserData>.Instance.gun_addon != null &&
                Singleton<LocalUserData>.Instance.gun_addon.Length > 0 && checkContentsUnlock);
        }

        else if (id == TutorialID.FAMILY)
        {
            return checkContentsUnlock;
        }

        else if (id == TutorialID.DICTIONARY_MEMBER)
        {
            // DICTIONARY_MEMBER waits for STORY_REWARD to be CLEAR.
            return (GetState(TutorialID.STORY_REWARD) == TutorialState.CLEAR) &&
                checkContentsUnlock;
        }

        // Every id not listed above, BATTLE_01 included, depends only on the contents guide check.
        return true && checkContentsUnlock;
    }
    
    /// <summary>
    /// Uses the latest story record for argument 1: false past chapter 1, true before spot 4, true
    /// at spot 4 or later while ARMORY or CHARACTER_CAR is not CLEAR, and otherwise true only at
    /// exactly spot 4. For example, chapter 1 spot 5 with both CLEAR gives false, and chapter 1
    /// spot 2 gives true.
    /// </summary>
    public bool CheckAvailableForced()
    {
        
        WASObject_Story cellular = null;
        Singleton<ScenarioManager>.Instance.GetRecentlyPlayInfo(out cellular,1);
        if (cellular == null) return false;

        if (cellular.story_chapter > 1) return false;
        if (cellular.story_spot < 4) return true;

        if (GetState(TutorialID.ARMORY) != TutorialState.CLEAR) { return true; }
        if (GetState(TutorialID.CHARACTER_CAR) != TutorialState.CLEAR) { return true; }

        return cellular.story_spot == 4;
    }

	/// <summary>
	/// 해당 튜토리얼의 진행 정보를 리턴
	/// </summary>
	/// <returns>튜토리얼 진행 정보</returns>
	public TutorialState GetState(TutorialID id)
	{
        // Any exception, such as one from a list that Init has not created yet, is reported as
        // NONE, as is an id with no entry.
        try
        {
            TutorialProgress progress = _tutorialProgressList.Find((TutorialProgress o) => o.id == id);
            if (progress == null) return TutorialState.NONE;
            return progress.state;
        }
        catch (Exception){ return TutorialState.NONE; }
	}
    /// <summary>
    /// 요청된 값에 따라 들어온 값을 바꿈.
    /// 튜토리얼일땐 튜토리얼 마스크
    /// 아니면 NGUI
    /// </summary>
    /// <param name="isTutorialMask">튜토리얼 전용 마스크로 바꿀지</param>
    public void ChangeEventMask(bool isTutorialMask)
    {
        // Switches which layer the UI camera delivers input events to; the camera must have been
        // found by Init first.
        uicam.eventReceiverMask = LayerMask.GetMask(isTutorialMask ? "Tutorial" : "NGUI");
    }
    #endregion

    
    #region Function

    /// <summary>
    /// 튜토리얼 재생
    /// </summary>
    /// <param name="assetBundleName">어셋번들 이름</param>
    /// <param name="prefabName">프리팹 이름</param>
    /// <returns>성공여부</returns>
    private bool _Play(string assetBundleName, string prefabName)
    {
        // The tutorial UI is shown before the prefab loads, so it is already up when any of the
        // failure returns below are taken.
        TutorialActions.instance.ShowUI();

        GameObject prefab = Singleton<ResourceManager>.Instance.LoadAsset<GameObject>(assetBundleName, prefabName, LoadedAssetType.Tutorial);
        if (null == prefab) return false;

        // Parented under the serialized tutorial parent with zero local position and unit scale.
        _playObject = GameObject.Instantiate(prefab) as GameObject;
        _playObject.transform.parent = _tutorialObjParent.transform;
        _playObject.transform.localPosition = Vector3.zero;
        _playObject.transform.localScale = Vector3.one;
        if (null == _playObject) { return false; }


        // The prefab must carry a TutorialContainer, or play reports failure.
        _playConatiner = _playObject.GetComponent<TutorialContainer>();
        if (null == _playConatiner) { return false; }
        
        if(_playData != null)
        {
            // Prepares the scene for this id, including the event mask and title-zone hooks,
            // before NextTutorial starts the first step.
            _PrepareStart(_playData.eID);
        }

        

        // Starts the first container step; a container with no steps ends the tutorial at once
        // through TutorialLastStepEnd.
        NextTutorial();
        return true;
    }

    /// <summary>
    /// 타이틀 종료 후 테이블 배틀 시작
    /// </summary>
    private void _TableBattleStart()
    {
        // Unsubscribes itself, so each subscription starts the table battle only once.
        RadioStation.OnMainTitleEnd -= _TableBattleStart;
        StartCoroutine(_StartTableBattle());
    }

    /// <summary>
    /// Builds table battle info for map 1, sends TutorialStart to the running tutorial, waits until
    /// the battle server client reports that it is not connected, opens the battle, requests a
    /// match, and then sends DelayStart.
    /// </summary>
    IEnumerator _StartTableBattle() {
       
           
            PVE_TableBattle_BattleInfo info = new PVE_TableBattle_BattleInfo();
            info.table_match_map_id = 1;
            info.PVEBattleType = MafiaPacket.BattleType.PVE_TableBattle;
            
            SendEvent("TutorialStart");
            // Polls once per frame and proceeds only when IsConnected returns false.
            while (Singleton.Singleton<BattleServerClient>.Instance.IsConnected()) {
                yield return null;
            }
            Singleton<GameManager>.Instance.battleSceneManagerHolder.OpenBattle(info.PVEBattleType, info);            
            Singleton<GameManager>.Instance.battleSceneManagerHolder.GameSceneNetCtrl.Req_WAS_Match();
           
            Singleton<TutorialManager>.Instance.SendEvent("DelayStart");
        
    }

    /// <summary>
    /// 시작 준비
    /// </summary>
    private void _PrepareStart(TutorialID id)
    {
        // Every tutorial moves UI input to the Tutorial layer; _DoneProcess moves it back to NGUI
        // only when no next tutorial follows.
        ChangeEventMask(true);
        switch (id)
        {
            case TutorialID.BATTLE_01:
                // The title-end hook for the table battle is added only when BATTLE_01 has not
                // been cleared before.
                if (Singleton<TutorialManager>.Instance.GetState(TutorialID.BATTLE_01) != TutorialState.CLEAR)
                {
                    RadioStation.LoadCompleteInTitleZone();
                    RadioStation.OnMainTitleEnd += _TableBattleStart;
                }
                break;
            case TutorialID.BATTLE_02:
                // If MainTitlePopup is showing, title-zone load completion is signalled; otherwise
                // only the audio listener is reset.
                if (TutorialActions.instance.IsShowedPopup("MainTitlePopup"))
                {
                    RadioStation.LoadCompleteInTitleZone();
                }
                else
                {
                    Singleton<SoundManager>.Instance.ResetAudioListener();

                }
                break;
            case TutorialID.BATTLE_03:
                // When MainTitlePopup is showing, the lobby scenes are loaded and the dim is
                // cleared; when the title ends, a black screen opens and the dim comes back with
                // refresh.
                if (TutorialActions.instance.IsShowedPopup("MainTitlePopup"))
                {                    
                    RadioStation.LoadCompleteInTitleZone();
                    Singleton.Singleton<CEO>.Instance.LoadAgitScenes(GAME_ZONE_TYPE.Lobby);

                    TutorialActions.instance.ActiveDimmed(false, false);
                    RadioStation.OnMainTitleEnd += () =>
                    {
                        PopupManager.Open<BlackScreenPopup>();

                        TutorialActions.instance.ActiveDimmed(true, true);
                    };
                    
                }
                
                WASObject_Story cellular;
                // A PvP box is requested only at chapter 1, spot 3, step 3 of the latest story,
                // and only when the user holds no PvP box.
                if (Singleton<ScenarioManager>.Instance.GetRecentlyPlayInfo(out cellular,1) && //검증...구하고 없을 수 있다?
                    cellular.story_chapter == 1 &&
                    cellular.story_spot == 3 &&
                    cellular.story_step == 3 &&
                    Singleton<LocalUserData>.Instance.league_pvp_box.Length == 0)
                {
                    Singleton<ScenarioManager>.Instance.RequestGetPvPBox();
                }                                                
                break;
            case TutorialID.ARMORY:
                //타이틀이면 로비로 이동
                if (TutorialActions.instance.IsShowedPopup("MainTitlePopup"))
                {
                    // When MainTitlePopup is showing, the lobby scenes load with the dim cleared;
                    // when the title ends, the dim returns and the zone changes to the lobby.
                    Singleton.Singleton<CEO>.Instance.LoadAgitScenes(GAME_ZONE_TYPE.Lobby);
                    TutorialActions.instance.ActiveDimmed(false, false);
                    RadioStation.OnMainTitleEnd += () =>
                    {
                        TutorialActions.instance.ActiveDimmed(true, true);
                        Singleton.Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.Lobby);
                    };
                    
                }
                break;
            case TutorialID.BATTLE_04:
                // When MainTitlePopup is showing, the move to the lobby zone waits for the title
                // to end; otherwise PlayStory(1) runs unless a story is already playing.
                if (TutorialActions.instance.IsShowedPopup("MainTitlePopup"))
                {
                    RadioStation.LoadCompleteInTitleZone();
                    Singleton.Singleton<CEO>.Instance.LoadAgitScenes(GAME_ZONE_TYPE.Lobby);
                    RadioStation.OnMainTitleEnd += () =>
                    {
                        Singleton.Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.Lobby);
                    };
                }
                else if(!Singleton.Singleton<ScenarioManager>.Instance.IsPlaying)                 
                {//현재 플레이 중이 아닐 때만 진행
                    Singleton.Singleton<ScenarioManager>.Instance.PlayStory(1);
                }
                
                WASObject_Story story;
                // Same PvP box rule as BATTLE_03, but at spot 4.
                if (Singleton<ScenarioManager>.Instance.GetRecentlyPlayInfo(out story,1) && //검증...구하고 없을 수 있다?
                    story.story_chapter == 1 &&
                    story.story_spot == 4 &&
                    story.story_step == 3 &&
                    Singleton<LocalUserData>.Instance.league_pvp_box.Length == 0)
                {
                    Singleton<ScenarioManager>.Instance.RequestGetPvPBox();
                }                                                
                break;
            case TutorialID.VENDETTAL:
                // VENDETTAL only triggers a RadioStation tutorial refresh.
                RadioStation.TutorialRefresh();
                break;
            case TutorialID.STORY_MODE:
                {
                    // Starting STORY_MODE deletes the scenario manager's local data.
                    Singleton<ScenarioManager>.Instance.DeleteLocalData();
                }
                break;
        }
    }

    /// <summary>
    /// 끝처리
    /// </summary>
    private void _DoneProcess()
    {
        // Requires _playData, because its id and next id are read before it is cleared below.
        TutorialID playID = _playData.eID;
        //튜토리얼 제거
        if (null != _playConatiner)
        {
            // The container is destroyed first, then the spawned prefab, and only then do the
            // per-id end hooks run.
            _playConatiner.DestoryTutorial();
            _playConatiner = null;
        }
        if (null != _playObject)
        {
            GameObject.Destroy(_playObject);
            _playObject = null;
        }
        //마지막 처리
        _AfterEnd(playID);
        TutorialID nextTutorialID = _playData.eNextID;
        // A next id greater than INVALID means another tutorial follows; when the next id is
        // INVALID, the UI is hidden and the event mask is set back to NGUI instead.
        bool isClearTutorial = _playData != null && TutorialID.INVALID < nextTutorialID;
        //통신과의 이슈로 인해 플레이 서버에 기록시키기 전까지 플레이 데이터를 
        //제거하지 않는다.
        _playData = null;
        _playTutorial = null;


        // Unloads tutorial assets and rebuilds progress from LocalUserData before any chained Show
        // runs.
        Singleton<AssetPool>.Instance.ClearLoadedAssetByType(LoadedAssetType.Tutorial);
        Init();

        // Tutorial actions are reset, and contents and trigger state are refreshed through
        // RadioStation, before the next tutorial is considered.
        TutorialActions.instance.Init();
        RadioStation.ContentsCheckerUpdate();
        RadioStation.TutorialRefresh();
        RadioStation.TutorialTriggerRefresh();

        if (isClearTutorial)
        {
            TutorialActions.instance.ActiveDimmed(true, true);
            

            WASObject_Story story;
            Singleton<ScenarioManager>.Instance.GetRecentlyPlayInfo(out story,1);
            // If the latest story spot contains a Tutorial step whose completion value equals the
            // next tutorial id, the story plays at the latest difficulty instead of calling Show
            // directly.
            MasterStorySpotInfo info = Singleton<ScenarioManager>.Instance.GetMasterSpotInfo(1, 1, story.story_spot);
            if (info.IsContainStep(DefsScenario.StepType.Tutorial) && info.CompleteValue == (uint)nextTutorialID)
            {
                Singleton<ScenarioManager>.Instance.PlayStory(story.story_difficulty);
            }
            else
            {
                bool isSucceed = false;

                isSucceed = Show(nextTutorialID);
                
                // The dim stays on only if Show accepted the next tutorial.
                TutorialActions.instance.ActiveDimmed(isSucceed, true);               
            }
        }
        else
        {
            TutorialActions.instance.HideUI();
            ChangeEventMask(false);
        }
    }

    private void _AfterEnd(TutorialID id)
    {
        // BATTLE_01 only resets the audio listener, and CHARACTER_CAR logs and may defer its end
        // behind a daily reward popup; every other id goes to RadioStation.TutorialEnd.
        switch (id)
        {
            case TutorialID.BATTLE_01:
                Singleton<SoundManager>.Instance.ResetAudioListener();
                break;
            case TutorialID.CHARACTER_CAR:
                MafiaAnswer.LogEndTutorial();
				if (Singleton<LocalUserData>.Instance.login_reward != null) {
					// When the first login reward's last claim falls on a different day of the
					// year than the server time, the default end is pushed as a DailyReward
					// notification and runs from the popup's callback; otherwise it runs right
					// away.
					if (Singleton<LocalUserData>.Instance.login_reward[0].last_reward_get_datetime.DayOfYear != Util.GetServerTime().DayOfYear) {
						 
                        Singleton.Singleton<NotificationManager>.Instance.PushCustomThings("DailyReward", 
                            () =>
                            {
                                PopupManager.Open<DailyRewardPopup>(null,null, (x) =>
                                {
                                    _DefaultTutorialEnd();
                                });
                            },null);

						return;
					}
				}
				_DefaultTutorialEnd();
				break;
            default:
                RadioStation.TutorialEnd((uint)id);
                break;
        }
    }
    private void _DefaultTutorialEnd()
    {        
        RadioStation.DefaultTutorialEnd();
    }
    /// <summary>
    /// 튜토리얼 완료
    /// </summary>
    private void _DoneTutorial(TutorialDelegate endCallBack = null)
    {
        // With no playing data nothing is sent; otherwise the end request's callback receives the
        // current _playData.
        if (_playData == null) return;
        _EndRequest(_playData.eID, endCallBack);
    }

    #endregion

    #region Flow
    /// <summary>
    /// 플로우 진행 체크
    /// </summary>
    IEnumerator _SyncStoryProcess(uint spot,TutorialID tutorialID)
    {
        //현재 시나리오 진행중인 정보 체크
        WASObject_Story info = null;
        // When the latest story is at the given spot and its tutorial is already CLEAR, that spot
        // is force-completed and the coroutine waits for the completion callback; otherwise it
        // finishes at once.
        Singleton<ScenarioManager>.Instance.GetRecentlyPlayInfo(out info, 1);
        bool _syncDone = true;
        if (info.story_spot == spot && GetState(tutorialID) == TutorialState.CLEAR)
        {
            _syncDone = false;
            Singleton<ScenarioManager>.Instance.ForcedComplete(spot, () =>
            {
                _syncDone = true;
            });
            while (!_syncDone)
            {
                yield return null;
            }
        }
    }
    /// <summary>
    /// 진행도 체크
    /// </summary>    
    public IEnumerator SyncProgress()
    {
        //아머리 & 캐릭터카 체크
        if (GetState(TutorialID.ARMORY) != TutorialState.CLEAR)
        {
            // Any gun above level 1 counts as the armory step done, so ARMORY is force-completed
            // on the server.
            bool isCompleted = false;
            for (int i = 0; i < Singleton<LocalUserData>.Instance.gun.Length; ++i)
            {
                if (Singleton<LocalUserData>.Instance.gun[i].gun_level > 1)
                {
                    isCompleted = true;
                    break;
                }
            }
            if (isCompleted)
            {
                yield return StartCoroutine(_ForcedComplete(TutorialID.ARMORY));
            }
        }
        if (GetState(TutorialID.CHARACTER_CAR) != TutorialState.CLEAR)
        {
            // Only Shooter characters count; one above level 1 completes CHARACTER_CAR.
            bool isCompleted = false;
            for (int i = 0; i < Singleton<LocalUserData>.Instance.character.Length; ++i)
            {
                if (Singleton<LocalUserData>.Instance.character[i].character_type == "Shooter")
                {
                    if (Singleton<LocalUserData>.Instance.character[i].character_level > 1)
                    {
                        isCompleted = true;
                        break;
                    }
                }
            }
            if (isCompleted)
            {
                yield return StartCoroutine(_ForcedComplete(TutorialID.CHARACTER_CAR));
            }
        }
        //재능 체크
        if (GetState(TutorialID.TALENT) != TutorialState.CLEAR)
        {            
            // Any talent with points above zero completes TALENT.
            bool isCompleted = false;
            for (int i = 0; i < Singleton<LocalUserData>.Instance.talent.Length; ++i)
            {
                if (Singleton<LocalUserData>.Instance.talent[i].talent_point > 0)
                {
                    isCompleted = true;
                    break;
                }
            }
            if (isCompleted) 
            { 
                yield return StartCoroutine(_ForcedComplete(TutorialID.TALENT));
            }
        }

        WASObject_Story cellular = null;
        Singleton<ScenarioManager>.Instance.GetRecentlyPlayInfo(out cellular,1);
        // Story sync stops past chapter 1 or past spot 4; for example, chapter 1 spot 5 skips all
        // four battle checks.
        if (cellular.story_chapter > 1 || cellular.story_spot > 4)
        {
            yield break;
        }

        // Spots 1 to 4 pair with BATTLE_01 to BATTLE_04 and run in order, each waiting for the one
        // before it.
        yield return StartCoroutine(_SyncStoryProcess(1, TutorialID.BATTLE_01));
        yield return StartCoroutine(_SyncStoryProcess(2, TutorialID.BATTLE_02));
        yield return StartCoroutine(_SyncStoryProcess(3, TutorialID.BATTLE_03));
        yield return StartCoroutine(_SyncStoryProcess(4, TutorialID.BATTLE_04));
    }


    /// <summary>
    /// 튜토리얼을 강제로 전부 클리어 시킴.
    /// </summary>
    public IEnumerator ForcedComplete()
    {
        // Completes every id from 1 to COUNT-1 in sequence, waiting for each server round trip
        // before the next.
        for (int i = 1; i < (int)TutorialID.COUNT; ++i)
        {
            yield return StartCoroutine(_ForcedComplete((TutorialID)i)); 
        }
    }
    public IEnumerator TutorialFlowSkip() {
        if (ForcedTutorialFlowSkip == TutorialID.INVALID || ForcedTutorialFlowSkip==TutorialID.COUNT) {
            yield break;
        }
        // The bound is inclusive: a skip value equal to id 3 completes ids 1, 2 and 3.
        for (int i = 1; i <= (int)ForcedTutorialFlowSkip; ++i) {
            yield return StartCoroutine(_ForcedComplete((TutorialID)i));
        }
    }
    IEnumerator _ForcedComplete(TutorialID tutorialID)
    {

        // Waits frame by frame until the completion callback sets the flag.
        bool _done = false;
        _CompleteForced(tutorialID, (MasterTutorialData _playData) =>
        {
            _done = true;
        });
        while (!_done)
        {
            yield return null;
        }
    }
    /// <summary>
    /// 강제 튜토리얼 진행.
    /// </summary>
    private void _CompleteForced(TutorialID id, TutorialDelegate callback)
    {
        //시작 전
        if (GetState(id) == TutorialState.NONE)
        {
            // A tutorial that was never started needs a start request first; its success then
            // sends the end request.
            WAS_START_TUTORIAL req = new WAS_START_TUTORIAL();
            req.reqData.tutorial_master_id = (int)id;
            req.resWasDataSuccessFn += (WASPacketBase _packet) =>
            {
                MafiaAnswer.Log("Tutorial Flow", string.Format("Start {0}", id));
                _EndRequest(id, callback);
            };
            req.Send();
        }
        //진행중
        else if (GetState(id) == TutorialState.PLAYING)
        {
            // A PLAYING tutorial goes straight to the end request.
            MafiaAnswer.Log("Tutorial Flow", string.Format("Start {0}", id));
            _EndRequest(id, callback);
        }
        else
        {
            // Any other state, CLEAR included, calls back at once with null data.
            if (callback != null) { callback(null); }
        }
    }

    /// <summary>
    /// 시작 요청
    /// </summary>
    private void _StartRequest(MasterTutorialData data)
    {
        // Cleared in both the success and the error callback, so Show can be tried again
        // afterwards.
        _RequestedStart = true;

        WAS_START_TUTORIAL req = new WAS_START_TUTORIAL();
        req.reqData.tutorial_master_id = (int)data.eID;
        req.resWasDataSuccessFn += (WASPacketBase _packet) =>
        {
            _RequestedStart = false;
            if (data.eID == TutorialID.BATTLE_01)
            {
                MafiaAnswer.LogStartTutorial();
            }
            // Calls Show again for the same id once the server has accepted the start.
            Show(data.eID);
            MafiaAnswer.Log("Tutorial Flow", string.Format("Start {0}", data.eID));
        };

        req.resNetErrorFn = delegate(WASPacketBase _packet)
        {
            _RequestedStart = false;
            // On a network error the wait-for-server notice is shown, and its callback restarts
            // the game.
            Singleton.Singleton<CEO>.Instance.ShowWaitForServer(delegate
            {
                Singleton.Singleton<CEO>.Instance.RestartGame();
            });
        };
        req.Send();
    }

    /// <summary>
    /// 끝내기 요청
    /// </summary>
    private void _EndRequest(TutorialID id, TutorialDelegate endCallBack = null)
    {
        // Already CLEAR in the local list: no request is sent, and the callback runs at once with
        // the current _playData.
        if (GetState(id) == TutorialState.CLEAR)
        {
            if (endCallBack != null)
            {
                endCallBack(_playData);
                endCallBack = null;
            }
            return;
        }
        WAS_END_TUTORIAL req = new WAS_END_TUTORIAL();
        req.reqData.tutorial_master_id = (int)id;
        req.resWasDataSuccessFn += (WASPacketBase _packet) =>
        {
            // On success, the playing tutorial's id is dropped from the not-completed list; with
            // no playing data only the callback runs.
            if (_playData != null)
            {
                if (_noneCompleteList == null)
                {
                    _noneCompleteList = new List<TutorialID>();
                }
                if (_noneCompleteList.Contains(_playData.eID))
                {
                    _noneCompleteList.Remove(_playData.eID);
                }
                MafiaAnswer.Log("Tutorial Flow", string.Format("End {0}", _playData.eID));
            }
            if (endCallBack != null)
            {
                endCallBack(_playData);
                endCallBack = null;
            }
        };
        // A failed end request restarts the game the same way a failed start does, and the
        // callback is not called.
        req.resNetErrorFn = delegate(WASPacketBase _packet)
        {
            Singleton.Singleton<CEO>.Instance.ShowWaitForServer(delegate
            {
                Singleton.Singleton<CEO>.Instance.RestartGame();
            });
        };
        req.Send();
    }
    #endregion
}
