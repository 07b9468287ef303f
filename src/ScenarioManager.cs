/*
 * Runs the story mode: it keeps the server's progress per difficulty, keeps last-played locations
 * in player prefs, and plays a spot as a chain of steps (cutscene, dialog, battle, tutorial).
 * PlayStory picks a step by its 1-based index in the spot's slash-separated step ID list, and
 * _PlayStory acts on the step type. Each step's close path ends in _NextStep, which either asks
 * the server to complete the step through RequestCompleteStep and then resumes at the step the
 * callback picks, or moves straight to the next index. _playInfo and _playingStep are the shared
 * play state; _PlayStoryEnd clears them and restores muted BGM and hidden popups. InitStoryInfo
 * must run before any lookup that reads _story or the location dictionary.
 */
using System.Collections;
using System.Collections.Generic;
using MafiaDebug;
using MAFIA;
using UnityEngine;
using DefsAchievementNamespace;
using MAFIA_ACHIEVEMENT;

/// <summary>
/// 스토리모드 관리자
/// ChapterStatus(로비 선택) -> SpotStatus(게임씬 Replay,Execute) -> EpisodeStatus(서버)
/// </summary>
public class ScenarioManager : Singleton.Singleton<ScenarioManager>
{
    /// <summary>
    /// Server progress records, searched by story_difficulty. Set only by InitStoryInfo; while
    /// null, GetRecentlyPlayInfo returns false.
    /// </summary>
    private MasterData.WASObject_Story[] _story;
    /// <summary>
    /// Story box state from InitStoryBoxInfo. StarCount reads it directly, so it needs that call
    /// first; LastOpenDateTime returns DateTime.MaxValue while it is null.
    /// </summary>
    private MasterData.WASObject_StoryBox _box;

    /// <summary>
    /// Used by _TutorialPlayAvailableCheck: spots below 4 use their own number as the TutorialID,
    /// and spot 4 checks BATTLE_04.
    /// </summary>
    public const uint _tutorialLastSpot = 4;

    /// <summary>
    /// One-shot hook: _PlayStoryStart runs it when a story popup opens and then nulls it.
    /// _PlayStoryEnd also nulls it, so a hook never carries over into the next story.
    /// </summary>
    public System.Action callBackOnStroyStart = null;

    #region SaveData
    /// <summary>
    /// Maps difficulty to Vector2(x = chapter, y = spot). InitLastPlayedLocation builds it and
    /// SaveStoryPlayedLocation updates it.
    /// </summary>
    private Dictionary<int, Vector2> _saveLastPlayLocations;
    #endregion

    #region 시나리오 진행중...!
    /// <summary>
    /// 1-based index into the current spot's step list. It is reset to 1 when a story ends, and
    /// PlayStory ignores a request for this same step while a story is active.
    /// </summary>
    private uint _playingStep = 1;
    /// <summary>
    /// Recomputed for each step in _PlayStory from whether the episode is REWARDED, and cleared at
    /// the end of a story.
    /// </summary>
    public bool IsReplaying { get; protected set; }

    /// <summary>
    /// Non-null exactly while a story runs; IsPlaying and every step handler depend on it.
    /// </summary>
    private StoryPlayInfo _playInfo;
    private MasterData.MasterStoryStepInfo _playStep;

    /// <summary>
    /// Separator for step ID lists and for saved "chapter/spot" strings; LocalSaveForm writes the
    /// same slash.
    /// </summary>
    private string[] splitStepKey = new string[] { "/" };
    #endregion

    // 승수에 따른 계산에 의해 전리품 상자 남은 시간 별의 갯수 를 갯수만큼 한개씩 줌
    public uint StarCount { get { return _box.story_box_star; } }
    /// <summary>
    /// MaxValue stands in for the open time while no box data has arrived.
    /// </summary>
    public System.DateTime LastOpenDateTime { get { return _box == null ? System.DateTime.MaxValue : _box.story_box_last_open_datetime; } }

    public bool IsPlaying { get { return null != _playInfo; } }

    public StoryPlayInfo PlayInfo { get { return _playInfo; } }

    public MasterData.MasterStoryStepInfo PlayStep { get { return _playStep; } }

    /// <summary>
    /// Chapters per difficulty. Each chapter's GroupID is the key into SpotDictionary, so spot
    /// lookups go difficulty -&gt; chapter -&gt; GroupID -&gt; spots.
    /// </summary>
    public Dictionary<uint, List< MasterData.MasterStoryChapterInfo >> ChapterDictionary
    {
        get { return MasterTableClassified.Instance.master_chapter_dic; }
    }

    public Dictionary<uint, List< MasterData.MasterStorySpotInfo >> SpotDictionary
    {
        get { return MasterTableClassified.Instance.master_spot_dic; }
    }
    #region 상자
    /// <summary>
    /// Set only by InitStoryReplayCount; nothing in this class changes it afterwards.
    /// </summary>
    private uint _remainReplayCount;
    public uint RemainReplayCount
    {
        get
        {
            return _remainReplayCount;
        }
    }
    #endregion
    private bool _playWin;
    public bool PlayWin
    {
        get
        {
            return _playWin;
        }
        set
        {
            _playWin = value;
        }
    }

    /// <summary>
    /// Set by SaveDifficulty (persisted), by InitLastPlayedLocation (read from prefs) and by
    /// PlayStory (in memory only).
    /// </summary>
    public uint LastSaveDifficulty { get; private set; }

    /// <summary>
    /// Returns 0 when the dictionary is not built yet or holds no entry for the difficulty;
    /// otherwise the x component truncated to uint.
    /// </summary>
    public uint LastSaveChapter
    {
        get { return null == _saveLastPlayLocations || !_saveLastPlayLocations.ContainsKey((int)LastSaveDifficulty) ? 0 : (uint)_saveLastPlayLocations[(int)LastSaveDifficulty].x; }
    }

    public uint LastSaveSpot
    {
        get { return null == _saveLastPlayLocations || !_saveLastPlayLocations.ContainsKey((int)LastSaveDifficulty) ? 0 : (uint)_saveLastPlayLocations[(int)LastSaveDifficulty].y; }
    }

    public static string StoryTextureAssetBundleName = "ui__texture__story";
    public static string StoryAssetBundleName = "ui__popupobject";

    /// <summary>
    /// Builds "chapter/spot", e.g. chapter 3, spot 5 -&gt; "3/5", which InitLastPlayedLocation
    /// splits back apart on "/".
    /// </summary>
    public const string LocalSaveForm = "{0}/{1}";
    public const string ActionSaveForm = "{0}/{1}";

    /// <summary>
    /// Lets only one complete-step request be in flight. The success handler clears it; the
    /// network-error handler instead offers a game restart.
    /// </summary>
    private bool _IsAlreadyRequestCompleteStep;
    /// <summary>
    /// Blocks a second box request until the gacha popup closes or a network error arrives.
    /// </summary>
    private bool isRequestRewardBox;
    public bool CutSceneReplayActivate;

    /// <summary>
    /// Replaces the progress data, refreshes any active play info, and rebuilds the last-played
    /// locations. It then re-checks the Complete_Chapter achievement for every chapter from 1 up to
    /// and including each difficulty's current chapter; story_chapter 3 checks 1, 2 and 3.
    /// </summary>
    public void InitStoryInfo(MasterData.WASObject_Story[] data)
    {
        _story = data;

        // Init 후 Spot 정보가 갱신될 경우 last play radio에 갱신
        if (null != _playInfo)
        {
            _playInfo.UpdateProgress();
        }

        // Must come after _story is assigned, because it iterates the new records.
        InitLastPlayedLocation();

        // Init 후 달성 결과를 요청
        for(int i = 0; i < _story.Length; ++i)
        {
            for(uint j = 1; j <= _story[i].story_chapter; ++j)
            {
                Singleton.Singleton<AchievementManager>.Instance.CheckAchievement(AchievementType.Complete_Chapter, _story[i].story_difficulty, j);
            }
        }
    }

    public void InitStoryBoxInfo(MasterData.WASObject_StoryBox box)
    {
        _box = box;
    }

    public void InitStoryReplayCount(uint count)
    {
        _remainReplayCount = count;
    }

    private void ShowUnlockInfo()
    {
        //피치 튜토리얼에서 팝업 막기
        if (Singleton.Singleton<TutorialManager>.Instance.isPlaying)
        {
            return;
        }

        if (!IsFinalSpot())
        {
            PopupManager.Open<StoryUnlockInfoPopup>();
        }
        else
        {
            SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Info_Msg_All_Clear_Story"), SimpleInfoPopupData.SimpleInfoType.Info);
        }
    }

    /// <summary>
    /// For each difficulty it reads the "StoryModePlayRecord_{difficulty}" string. Without one, it
    /// falls back to the server's chapter and the spot before the server spot: spot 5 gives 4,
    /// while spot 1 stays 1. It then loads the saved difficulty, defaulting to 1 and persisting
    /// that on first run.
    /// </summary>
    private void InitLastPlayedLocation()
    {
        _saveLastPlayLocations = new Dictionary<int, Vector2>();

        for(int i = 0; i < _story.Length; ++i)
        {
            string str = MafiaPlayerPrefs.GetString(string.Format("StoryModePlayRecord_{0}", _story[i].story_difficulty), string.Empty);

            if(!_saveLastPlayLocations.ContainsKey((int)_story[i].story_difficulty))
            {
                _saveLastPlayLocations.Add((int)_story[i].story_difficulty, new Vector2());
            }

            if(false == string.IsNullOrEmpty(str))
            {
                // The saved string is expected to have two numeric parts; a value in any other
                // form makes int.Parse or the indexing throw.
                string[] arrayStr = str.Split(splitStepKey, System.StringSplitOptions.RemoveEmptyEntries);
                // The Vector3 converts implicitly to the dictionary's Vector2, keeping x (chapter)
                // and y (spot).
                _saveLastPlayLocations[(int)_story[i].story_difficulty] = new Vector3(int.Parse(arrayStr[0]), int.Parse(arrayStr[1]));
            }
            else
            {
                _saveLastPlayLocations[(int)_story[i].story_difficulty] = new Vector3((int)_story[i].story_chapter, _story[i].story_spot == 1 ? 1 : (int)_story[i].story_spot - 1);
            }
        }

        string localDifficulty = MafiaPlayerPrefs.GetString("StoryModePlayDifficulty", string.Empty);

        // On first run, difficulty 1 is both set and written to prefs.
        if (string.IsNullOrEmpty(localDifficulty))
        {
            SaveDifficulty(1);
        }
        else
        {
            LastSaveDifficulty = uint.Parse(localDifficulty);
        }
    }

    /// <summary>
    /// Of its arguments, only difficulty goes into the request; chapter, spot and step appear only
    /// in the log line. The custom-data reader handles story_spot_rewards, and the success handler
    /// clears the guard, may request the tutorial PvP box, then runs callback.
    /// </summary>
    public void RequestCompleteStep(uint difficulty, uint chapter, uint spot, uint step, System.Action callback = null)
    {
        // A call dropped here never invokes its callback.
        if(_IsAlreadyRequestCompleteStep)
        {
            return;
        }

        _IsAlreadyRequestCompleteStep = true;

        MafiaAnswer.LogStory(string.Format("{0} {1} {2} {3}", difficulty, chapter, spot, step));

        WAS_COMPLETE_STORY_STEP p = new WAS_COMPLETE_STORY_STEP();
        p.reqData.story_difficulty = difficulty;

        p.resReadWasCustomDataFn += (LitJson.JsonReader _reader, string _str) => {

            // With no story playing, the response's reward fields are left unhandled.
            if(_playInfo == null)
            {
                return WasDataResult.Success;
            }

            if (_str.Equals("story_spot_rewards"))
            {
                MasterData.BaseReward[] storyReward = null;
                // ParseReward gives null when every reward has amount 0, so null means there is
                // nothing to grant.
                storyReward = ParseReward(_reader);

                if(storyReward != null && storyReward.Length > 0)
                { 
                    //전투 보상 저장하기.
                    SLUD.SaveNewRewardData(storyReward);
                }

                // In battle with a battle result, story rewards are appended after the existing
                // battle rewards so the result screen shows both. If either list is null, the
                // field is set to storyReward as it is. recievedGameResult then lets the result
                // flow continue.
                if(Singleton.Singleton<mfSceneManager>.Instance.NowZone == GAME_ZONE_TYPE.Battle && Singleton.Singleton<NetworkRsvDataHolder>.Instance.battleResult != null)     //스토리 모드 보상 적용!
                {
                    if (Singleton.Singleton<NetworkRsvDataHolder>.Instance.battleResult.rewards != null && storyReward != null)
                    {
                        List<MasterData.BaseReward> allBattleReward = new List<MasterData.BaseReward>(Singleton.Singleton<NetworkRsvDataHolder>.Instance.battleResult.rewards);

                        for(int i = 0; i < storyReward.Length; ++i)
                        {
                            allBattleReward.Add(storyReward[i]);
                        }

                        Singleton.Singleton<NetworkRsvDataHolder>.Instance.battleResult.rewards = allBattleReward.ToArray();
                    }
                    else
                    {
                        Singleton.Singleton<NetworkRsvDataHolder>.Instance.battleResult.rewards = storyReward;
                    }

                    Singleton.Singleton<GameManager>.Instance.recievedGameResult = true;
                }
                else
                {
                    System.Action onNotikeVanish = null;

                    // 세부결과같은 경우 해금 요소를 제시하면 이후 결과 알림이 처리되지 않는 문제가 있어서 보상처리 이후에 표시
                    if (!IsReplaying && _playInfo.SelectedChapter.Chapter != _playInfo.Progress.story_chapter)
                    {
                        onNotikeVanish += ShowUnlockInfo;
                    }

                    // Without rewards no notification is pushed, so the unlock popup chained on it
                    // is not shown either.
                    if (storyReward != null)
                    {
                        NotificationManager.Instance.PushNotification(new NotificationRewardData(NotificationRewardCategory.Category_Story, storyReward), onNotikeVanish);
                    }
                }
            }
            return WasDataResult.Success;
        };

        p.resWasDataSuccessFn += (WASPacketBase _packet) => {

            _IsAlreadyRequestCompleteStep = false;

            if(Singleton.Singleton<mfSceneManager>.Instance.NowZone == GAME_ZONE_TYPE.Battle && Singleton.Singleton<NetworkRsvDataHolder>.Instance.battleResult != null)
            {
                // Only the tutorial battles BATTLE_03 and BATTLE_04 get the extra PvP box after
                // completion.
                if(Singleton.Singleton<TutorialManager>.Instance.PlayingTutorialID == TutorialID.BATTLE_03 || Singleton.Singleton<TutorialManager>.Instance.PlayingTutorialID == TutorialID.BATTLE_04)
                {
                    RequestGetPvPBox();
                }
            }

            if(callback != null)
            {
                callback();
            }
        };

        // A network failure does not clear _IsAlreadyRequestCompleteStep; the wait dialog leads to
        // a full game restart.
        p.resNetErrorFn = (WASPacketBase _packet) => { Singleton.Singleton<CEO>.Instance.ShowWaitForServer(() => { Singleton.Singleton<CEO>.Instance.RestartGame(); }); };
        p.Send(true);
    }

    /// <summary>
    /// Persists the server's progress for LastSaveDifficulty as that difficulty's last-played
    /// location; does nothing if no record exists.
    /// </summary>
    private void SaveProgressLocation()
    {
        MasterData.WASObject_Story progress = null;
        if (GetRecentlyPlayInfo(out progress, Singleton.Singleton<ScenarioManager>.Instance.LastSaveDifficulty))
        {
            SaveStoryPlayedLocation(progress.story_difficulty, progress.story_chapter, progress.story_spot);
        }
    }

    /// <summary>
    /// True when neither chapter (difficulty + 1, chapter - 1) nor the current progress chapter is
    /// AVAILABLE_CHAPTER. For progress at difficulty 1, chapter 4, it checks difficulty 2 chapter 3
    /// and difficulty 1 chapter 4.
    /// </summary>
    private bool IsFinalSpot()
    {
        MasterData.WASObject_Story progress = null;
        GetRecentlyPlayInfo(out progress, Singleton.Singleton<ScenarioManager>.Instance.LastSaveDifficulty);

        MasterData.MasterStoryChapterInfo prevChapter = GetChapterInfo(progress.story_difficulty + 1, progress.story_chapter - 1);
        MasterData.MasterStoryChapterInfo currentChapter = GetChapterInfo(progress.story_difficulty, progress.story_chapter);
        return (null == prevChapter || prevChapter.ChapterStatusType != DefsScenario.ChapterStatus.AVAILABLE_CHAPTER) && currentChapter.ChapterStatusType != DefsScenario.ChapterStatus.AVAILABLE_CHAPTER;
    }

    /// <summary>
    /// Reads the "rewards" field, saves it as new reward data, and merges it into any pending
    /// battle result the same way RequestCompleteStep does.
    /// </summary>
    public void RequestGetPvPBox()
    {
        //스토리 방에서 튜토리얼 배틀 승리하면,
        var block = new WAS_GET_TUTORIAL_BATTLE_PVP_BOX();

        block.resReadWasCustomDataFn += (_result_reader, _result_str) =>
        {
            if (_result_str.Equals("rewards"))
            {
                MasterData.BaseReward[] storyReward = ParseReward(_result_reader);

                if (storyReward != null && storyReward.Length > 0)
                {
                    SLUD.SaveNewRewardData(storyReward);
                }

                //전투하고 애매하게 나오는 놈 보상 합치기~ㄴ
                if (Singleton.Singleton<NetworkRsvDataHolder>.Instance.battleResult != null)
                {
                    if (Singleton.Singleton<NetworkRsvDataHolder>.Instance.battleResult.rewards != null && storyReward != null)
                    {
                        List<MasterData.BaseReward> allBattleReward = new List<MasterData.BaseReward>(Singleton.Singleton<NetworkRsvDataHolder>.Instance.battleResult.rewards);

                        for (int i = 0; i < storyReward.Length; ++i)
                        {
                            allBattleReward.Add(storyReward[i]);
                        }

                        Singleton.Singleton<NetworkRsvDataHolder>.Instance.battleResult.rewards = allBattleReward.ToArray();
                    }
                    else
                    {
                        Singleton.Singleton<NetworkRsvDataHolder>.Instance.battleResult.rewards = storyReward;
                    }
                }
            }

            return WasDataResult.Success;
        };

        block.resNetErrorFn = (WASPacketBase _packet) =>{ Singleton.Singleton<CEO>.Instance.ShowWaitForServer(() => { Singleton.Singleton<CEO>.Instance.RestartGame(); }); };
        block.Send(true);
    }

    /// <summary>
    /// Deserializes the reward array and drops zero-amount entries. It returns null instead of an
    /// empty array: [amount 0, amount 5] gives a one-element array, and [amount 0] gives null.
    /// </summary>
    private MasterData.BaseReward[] ParseReward(LitJson.JsonReader _reader)
    {
        MasterData.BaseReward[] storyRewardTemp = LitJson.JsonMapper.ToObject<MasterData.BaseReward[]>(_reader);

        List<MasterData.BaseReward> storyRewardList = new List<MasterData.BaseReward>();

        for (int i = 0; i < storyRewardTemp.Length; ++i)
        {
            if (storyRewardTemp[i].amount == 0)
            {
                continue;
            }

            storyRewardList.Add(storyRewardTemp[i]);
        }

        if(storyRewardList.Count == 0)
        {
            return null;
        }

        return storyRewardList.ToArray();
    }

    /// <summary>
    /// Opens the story box once at a time. Rewards are saved and notifications paused before the
    /// gacha popup appears. Only after that popup closes does it hide the loading indicator,
    /// release the guard and forward the reader and key to the caller's callback. Unlike
    /// ParseReward, these rewards are not filtered.
    /// </summary>
    public void RequestRewardBox(WASPacketBase.ReadWasCustomData wasCustomcallback = null)
    {
        if (isRequestRewardBox)
        {
            return;
        }

        isRequestRewardBox = true;

        var block = new WAS_OPEN_STORY_BOX();

        block.resReadWasCustomDataFn += (_reader, _str) => 
        {
            if (_str.Equals("story_box_rewards"))
            {
                MasterData.BaseReward[] reward = LitJson.JsonMapper.ToObject<MasterData.BaseReward[]>(_reader);

                SLUD.SaveNewRewardData(reward);
                NotificationManager.Instance.SetNotificationStop(true);
                SystemAlarmManager.Instance.RefreshStoryBoxRewardAlarm();
                GachaPopupData[] gachaPopupDatas = new GachaPopupData[1];
                gachaPopupDatas[0] = new GachaPopupData(reward, DefsBox.BoxType.StoryBox, 0, -1);
                RewardUIManager.ShowGacha(gachaPopupDatas, () => {

                    Singleton.Singleton<CEO>.Instance.ShowLoadingIndicator(false);
                    isRequestRewardBox = false;

                    if(wasCustomcallback != null)
                    {
                        wasCustomcallback(_reader, _str);
                    }

                    }, null);
            }

            return WasDataResult.Success;
        };

        block.resNetErrorFn = (WASPacketBase _packet) => { isRequestRewardBox = false; Singleton.Singleton<CEO>.Instance.ShowWaitForServer(() => { Singleton.Singleton<CEO>.Instance.RestartGame(); }); };
        // Total-reward listeners are refreshed on success, apart from the gacha flow.
        block.resWasDataSuccessFn += (WASPacketBase _packet) => { RadioStation.UpdateTotalReward(); };
        block.Send(true);
    }

    // 전장연대기에서 컷씬 리플레이때 호출
    public void ReplayCutScenes(MasterData.MasterStorySpotInfo playSpot)
    {
        // A spot without a cutscene step logs an error and plays nothing.
        if (!playSpot.IsContainStep(DefsScenario.StepType.CutScene))
        {
            MafiaDebug.Debug.LogError("[StoryMode CutScene Replay] 컷씬 스탭이 존재하지 않습니다.");
            return;
        }

        _PlayCutScenes(playSpot.FindCutSceneInfos());
    }

    /// <summary>
    /// Empty or null lists are ignored, as is any call while a cutscene coroutine is running; there
    /// is no queue.
    /// </summary>
    private void _PlayCutScenes(List<MasterData.MasterStoryCutSceneInfo> cutscenes)
    {
        if (null == cutscenes || cutscenes.Count == 0)
        {
            return;
        }

        if (null == _cutsceneCoroutine)
        {
            _cutsceneCoroutine = StartCoroutine(PlayCutSceneList(cutscenes));
        }
    }

    Coroutine _cutsceneCoroutine;

    /// <summary>
    /// Waits one frame, then plays the cutscenes one at a time. Each open hides other popups and
    /// mutes BGM through _PlayStoryStart. Each close advances playIdx and releases the wait loop.
    /// After the last one it runs the normal story end, which restores BGM and popups.
    /// </summary>
    IEnumerator PlayCutSceneList(List<MasterData.MasterStoryCutSceneInfo> cutscenes)
    {
        yield return null;

        bool isPlaying = false;
        int playIdx = 0;

        while (cutscenes.Count > playIdx)
        {
            isPlaying = true;
            // Both lambdas capture playIdx and isPlaying, so the close callback drives the
            // surrounding while loop.
            PlayCutScene(cutscenes[playIdx].Prefab, cutscenes[playIdx].AssetBundle, (popupbase) => { _PlayStoryStart(popupbase); }, (popupbase) => { playIdx++; isPlaying = false; }, true);
            while (isPlaying)
            {
                yield return null;
            }
        }

        // Cleared before _PlayStoryEnd so a later replay can start a new coroutine.
        _cutsceneCoroutine = null;

        // 스토리 종료함수
        _PlayStoryEnd();
    }

    /// <summary>
    /// Starts the spot the server's progress points to for this difficulty, always from step 1.
    /// </summary>
    public void PlayStory(uint difficulty)
    {
        MasterData.MasterStorySpotInfo spotInfo;
        TryFindRecentlySpotInfo(out spotInfo, difficulty);

        PlayStory(new StoryPlayInfo(spotInfo), 1);
    }

    /// <summary>
    /// Entry point for both starting a story and stepping within one. While a story is active it
    /// refuses another spot and a repeat of the current step. A step index past the list ends the
    /// story: with steps "101/102/103", step 4 makes TryFindStep fail and goes to _PlayStoryEnd.
    /// </summary>
    public void PlayStory(StoryPlayInfo playInfo, uint step = 1)
    {
        if (null == playInfo)
            return;

        // 스토리 플레이 도중 특정 조건에 의해 스토리 정보가 유실 되는 경우에 대한 방어처리
        if (null != _playInfo)
        {
            // 연출 시나리오중 시나리오 아이디가 틀어진 경우 playInfo는 유실됨!
            if (playInfo.SelectedSpot.ID != _playInfo.SelectedSpot.ID)
            {
                return;
            }

            // 특정 조건에 의하여, 여러번 Step진행 명령이 내려오는 경우에 대해 방어처리!
            if (step == _playingStep)
            {
                return;
            }
        }

        _playInfo = playInfo;
        _playingStep = step;

        // Assigned directly instead of through SaveDifficulty, so this change is not written to
        // prefs.
        this.LastSaveDifficulty = _playInfo.SelectedChapter.Difficulty;

        // 진행할 Step을 소유중인지 검사하여 연출 시작 or 불가를 판단
        if (TryFindStep(_playInfo.SelectedSpot, step, out _playStep))
        {
            _PlayStory(_playStep);
        }
        else
        {
            _PlayStoryEnd();
        }
    }

    private void _PlayStory(MasterData.MasterStoryStepInfo playstep)
    {
        // Recomputed for every step, so a status change between steps takes effect at the next
        // step.
        IsReplaying = MasterDataExtension.GetStatus(_playInfo) == DefsScenario.EpisodeStatus.REWARDED;

        switch (playstep.StepType)
        {
            case DefsScenario.StepType.CutScene:
                // A cutscene step with no prefab is skipped at once.
                if (string.IsNullOrEmpty(playstep.CutSceneInfo.Prefab))
                {
                    _NextStep();
                }
                else
                {
                    PlayCutScene(playstep.CutSceneInfo.Prefab, playstep.CutSceneInfo.AssetBundle, (popupbase) => { _PlayStoryStart(popupbase); }, (popupbase) => { _NextStep(); }, true);
                }
                break;
            case DefsScenario.StepType.Dialog:
                // A missing dialogue only logs an error; the popup is still opened with the null
                // script.
                var dialogueScript = CSVManager.Instance.storyDialogueTable.GetDialogueNode(playstep.StoryDialogueID);
                if(dialogueScript == null)
                {
                    MafiaDebug.Debug.LogErrorFormat("Invalid Story Dialogue ID : {0}", playstep.StoryDialogueID);
                }
                PopupManager.Open<StoryDialoguePopup>(dialogueScript, (popupbase) => { Singleton.Singleton<CEO>.Instance.ShowLoadingIndicator(false); }, (popupbase) => { _NextStep(); }, true);
                break;
            case DefsScenario.StepType.Job:
            case DefsScenario.StepType.Battle:
            case DefsScenario.StepType.BossBattle:
                // Battle steps run when replaying a rewarded episode, or when playing and this
                // step index has reached the server's story_step. With story_step 3 and
                // _playingStep 2, the battle is skipped and _NextStep is deferred through Invoke.
                if (MasterDataExtension.GetStatus(_playInfo) == DefsScenario.EpisodeStatus.REWARDED)
                {
                    RadioStation.ScenarioLoading(true);
                    _PvEBattleStart(playstep);
                }
                else if (MasterDataExtension.GetStatus(_playInfo) == DefsScenario.EpisodeStatus.PLAYING && _playingStep >= _playInfo.Progress.story_step)
                {                   
                    RadioStation.ScenarioLoading(true);
                    _PvEBattleStart(playstep);
                }
                else
                {
                    Invoke("_NextStep", 0f);
                }
                break;
            case DefsScenario.StepType.Tutorial:
                // If a tutorial is already running, this step neither advances nor ends the story.
                if (Singleton.Singleton<TutorialManager>.Instance.isPlaying)
                {
                    return;
                }                
                // The spot's CompleteValue is cast directly to a TutorialID.
                bool showResult = Singleton.Singleton<TutorialManager>.Instance.Show((TutorialID)(int)_playInfo.SelectedSpot.CompleteValue);

                // 스토리에서 튜토리얼을 이전에 클리어한 경우 TutorialManager 실행하지 않고 resultpopup에 넘어가야함
                if (!showResult)
                {
                    _PlayStoryEnd();
                }
                break;
        }
    }

    /// <summary>
    /// Checks the spot's completion condition against server progress or local user data. For
    /// BATTLE and JOIN_SPONSOR, CompleteValue 3 with story_condition 2 gives false, and with 3
    /// gives true. GUN_LEVEL passes if any one gun reaches the level. Types not listed give false.
    /// </summary>
    public bool PlayStepCompleteCheck()
    {
        if(_playInfo == null)
        {
            MafiaDebug.Debug.LogError("_playInfo is null");
            return false;
        }

        switch (_playInfo.SelectedSpot.CompleteConditionType)
        {
            case DefsScenario.CompleteType.NONE:
                return true;
            case DefsScenario.CompleteType.BATTLE:
            case DefsScenario.CompleteType.JOIN_SPONSOR:
                int lastBattle = (int)_playInfo.SelectedSpot.CompleteValue;
                return lastBattle <= (int)_playInfo.Progress.story_condition;
            case DefsScenario.CompleteType.GUN_LEVEL:
                var guns = Singleton.Singleton<LocalUserData>.Instance.gun;
                for (int i = 0; i < guns.Length; ++i)
                {
                    int gunLevel = (int)guns[i].gun_level;
                    if (_playInfo.SelectedSpot.CompleteValue <= gunLevel)
                        return true;
                }
                break;
            case DefsScenario.CompleteType.USER_LEVEL:
                return _playInfo.SelectedSpot.CompleteValue <= Singleton.Singleton<LocalUserData>.Instance.user_level;
            case DefsScenario.CompleteType.FAME:
    
                // Without league data, the FAME condition counts as unmet.
                if (null == Singleton.Singleton<LocalUserData>.Instance.league)
                    return false;
                return _playInfo.SelectedSpot.CompleteValue <= Singleton.Singleton<LocalUserData>.Instance.league.user_fame;
            case DefsScenario.CompleteType.TUTORIAL:
                return true;
        }
        return false;
    }

    /// <summary>
    /// Looks up the master spot the server progress points to for this difficulty; returns false if
    /// that spot is not in the master data.
    /// </summary>
    public bool TryFindRecentlySpotInfo(out MasterData.MasterStorySpotInfo spot, uint difficulty)
    {
        MasterData.WASObject_Story progress = null;
        GetRecentlyPlayInfo(out progress, difficulty);

        spot = GetMasterSpotInfo(progress.story_difficulty, progress.story_chapter, progress.story_spot);
        return (null != spot);
    }

    /// <summary>
    /// The StoryPopupData close action opens a fade that stays open until its fade-in is done, then
    /// closes both StoryPopup and the fade. With useFadePopup, StoryPopup opens only after a
    /// self-closing fade finishes fading in; otherwise it opens at once.
    /// </summary>
    public void PlayCutScene(string prefab, string assetBundle, System.Action<PopupBase> callbackOpen = null, System.Action<PopupBase> callbackClose = null, bool useFadePopup = true)
    {
        var storypopupData = new StoryPopupData(prefab, assetBundle, () =>
        {
            PopupManager.Open<MAFIA.FadeInOutPopup>(new FadeInOutData() 
            {
               autoClose = false, 
               fadeInDoneCallback = () => 
               {
                    PopupManager.Close("StoryPopup");
                    PopupManager.Close("FadeInOutPopup");
               }
            });
        });

        if(useFadePopup)
        {
            PopupManager.Open<MAFIA.FadeInOutPopup>(new FadeInOutData() 
            {
               autoClose = true, 
               fadeInDoneCallback = () =>
               {
                   PopupManager.Open<StoryPopup>(storypopupData, callbackOpen, callbackClose, false);
               }
            });
        }
        else
        {
            PopupManager.Open<StoryPopup>(storypopupData, callbackOpen, callbackClose, false);
        }
        
    }

    /// <summary>
    /// Builds the PvE battle request from the selected chapter and spot, the current step index and
    /// the step's map group. It then opens the battle and requests a match, behind a preloading
    /// popup outside tutorials and directly inside them.
    /// </summary>
    private void _PvEBattleStart(MasterData.MasterStoryStepInfo playstep)
    {
        PVE_Story_BattleInfo pveStoryInfo = new PVE_Story_BattleInfo();
        pveStoryInfo.difficulty = _playInfo.SelectedChapter.Difficulty;
        pveStoryInfo.chapter = _playInfo.SelectedChapter.Chapter;
        pveStoryInfo.spot = _playInfo.SelectedSpot.Spot;
        pveStoryInfo.step = _playingStep;
        pveStoryInfo.PVEBattleType = MafiaPacket.BattleType.PVE_Story;
        pveStoryInfo.mapId = playstep.StoryMapPathGroupID;

        // 전장연대기 리플레이 체크
        SaveStoryReplayCheck(MasterDataExtension.GetStatus(_playInfo) == DefsScenario.EpisodeStatus.REWARDED);

        // 튜토리얼 일 때     네트워크 패킷 버그
        if (!Singleton.Singleton<TutorialManager>.Instance.isPlaying)
        {
            PopupManager.Open<StoryPreLoadingPopup>(StoryPreLoadingPopup.StoryPreloadingType.Story, (_popup) =>
            {
                Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.OpenBattle(MafiaPacket.BattleType.PVE_Story, pveStoryInfo);
                Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GameSceneNetCtrl.Req_WAS_Match();
            });
        }
        else
        {
            Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.OpenBattle(MafiaPacket.BattleType.PVE_Story, pveStoryInfo);
            Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GameSceneNetCtrl.Req_WAS_Match();
        }
    }

    /// <summary>
    /// Writes the difficulty to prefs and to LastSaveDifficulty, so InitLastPlayedLocation restores
    /// it.
    /// </summary>
    public void SaveDifficulty(uint _difficulty)
    {
        MafiaPlayerPrefs.SetString("StoryModePlayDifficulty", _difficulty.ToString());
        LastSaveDifficulty = _difficulty;
    }

    /// <summary>
    /// Spots 1 to 3 check the TutorialID with the same number, and spot 4 checks BATTLE_04; the
    /// result is true only if that tutorial is not CLEAR. Spots above 4 and a null spot give false.
    /// </summary>
    private bool _TutorialPlayAvailableCheck()
    {
        if(_playInfo.SelectedSpot == null)
        {
            return false;
        }

        if (_playInfo.SelectedSpot.Spot < _tutorialLastSpot)
        {
            TutorialState state = Singleton.Singleton<TutorialManager>.Instance.GetState((TutorialID)(int)_playInfo.SelectedSpot.Spot);
            return state != TutorialState.CLEAR;
        }
        else if (_playInfo.SelectedSpot.Spot == _tutorialLastSpot)
        {
            TutorialState state = Singleton.Singleton<TutorialManager>.Instance.GetState(TutorialID.BATTLE_04);
            return state != TutorialState.CLEAR;
        }

        return false;
    }

    // Ingame에서 배틀이 종료되었을 때 호출됨.
    public void IngameDone()
    {
        // Removing before adding keeps _NextStep subscribed once, even when battles end
        // repeatedly.
        if(RadioStation.ExistScenarioBattleEndEvent())
        {
            RadioStation.OnScenarioBattleEnd -= _NextStep;
        }

        RadioStation.OnScenarioBattleEnd += _NextStep;
    }

    #region 내부 사용
    /// <summary>
    /// 해당 씬에서 플레이 가능한 스탭을 찾아 온다
    /// </summary>
    /// <returns>true: 가능, false: 불가능</returns>
    private bool TryFindStep(MasterData.MasterStorySpotInfo scene, uint step, out MasterData.MasterStoryStepInfo stepInfo)
    {
        stepInfo = null;
        string[] arrayS = scene.StepIDs.Split(splitStepKey, System.StringSplitOptions.RemoveEmptyEntries);

        if(arrayS.Length < step)
        {
            return false;
        }
        try
        {
            stepInfo = MasterTable.Instance.GetMasterStoryStepInfo(uint.Parse(arrayS[step - 1]));
        }
        catch (System.Exception) { }

        return (null != stepInfo);
    }

    /// <summary>
    /// Runs when a story popup opens: it hides everything else and mutes BGM before firing the
    /// one-shot start hook.
    /// </summary>
    private void _PlayStoryStart(PopupBase popupbase)
    {
        _HideOtherPopup();

        if (null != callBackOnStroyStart)
        {
            callBackOnStroyStart();
            callBackOnStroyStart = null;
        }
    }

    public void PlayStoryEnd()
    {
        _PlayStoryEnd();
    }

    public void ReplayingReset()
    {
        IsReplaying = false;
    }

    /// <summary>
    /// Saves the server progress as the last-played location only if not replaying, the played spot
    /// differs from the progress spot, and the progress chapter is available. It then clears all
    /// play state, restores BGM and popups, and notifies the radio listeners.
    /// </summary>
    private void _PlayStoryEnd()
    {
        if (null != _playInfo)
        {
            MasterData.MasterStoryChapterInfo chapter = GetChapterInfo(_playInfo.Progress.story_difficulty, _playInfo.Progress.story_chapter);

            if (!IsReplaying && _playInfo.SelectedSpot.Spot != _playInfo.Progress.story_spot && chapter.ChapterStatusType == DefsScenario.ChapterStatus.AVAILABLE_CHAPTER)
            {
                SaveProgressLocation();
            }
        }

        _playStep = null;
        _playInfo = null;
        _playingStep = 1;

        Singleton.Singleton<SoundManager>.Instance.BGM.Unmute();
        PopupManager.UnHideAll();
        callBackOnStroyStart = null;

        RadioStation.ScenarioUpdated();
        RadioStation.ContentsCheckerUpdate();

        RadioStation.TutorialTriggerRefresh();

        // IsReplaying is cleared last, after the save check above has read it.
        ReplayingReset();
    }

    /// <summary>
    /// StoryPopup and FadeInOutPopup stay visible; all other popups are hidden until _PlayStoryEnd
    /// unhides them.
    /// </summary>
    private void _HideOtherPopup()
    {
        Singleton.Singleton<SoundManager>.Instance.BGM.Mute();
        PopupManager.HideAll(new string[] { "StoryPopup", "FadeInOutPopup" });
    }

    #region Work Flow
    /// <summary>
    /// Common continuation from popups, Invoke, the battle-end event and the tutorial flow. When
    /// the episode is REWARDED, the first step that finishes ends the story instead of advancing.
    /// </summary>
    private void _NextStep()
    {
        if(_playInfo == null || _playInfo.SelectedSpot == null)
        {
            return;
        }

        if(MasterDataExtension.GetStatus(_playInfo) == DefsScenario.EpisodeStatus.REWARDED)
        {
            _PlayStoryEnd();
            return;
        }
        _NextStep(null);
    }

    /// <summary>
    /// A step the server has not recorded is completed through RequestCompleteStep, using the
    /// progress values rather than the selected spot's. A step already recorded advances locally to
    /// the next index.
    /// </summary>
    private void _NextStep(PopupBase popupbase)
    {        
        if (_playInfo.SelectedSpot == null)
        {
            _PlayStoryEnd();
            return;
        }
        if (!_playInfo.IsAlreadyStepCompleted(_playingStep))
        {
            // At the progress spot's StepCheck step, an unmet completion condition ends the story
            // without asking the server. For example, a BATTLE condition of 3 with story_condition
            // 2 ends it.
            if (_playInfo.SelectedChapter.Chapter == _playInfo.Progress.story_chapter && _playInfo.SelectedSpot.Spot == _playInfo.Progress.story_spot && _playInfo.SelectedSpot.StepCheck == _playingStep && !PlayStepCompleteCheck())
            {
                _PlayStoryEnd();
                return;
            }
            CEO.Instance.ShowLoadingIndicator(true);
            RequestCompleteStep(_playInfo.Progress.story_difficulty, _playInfo.Progress.story_chapter, _playInfo.Progress.story_spot, _playInfo.Progress.story_step, _RequestCompleteStoryStepCallBack);
        }
        else
        {
            PlayStory(_playInfo, _playingStep+1);
        }
    }

    /// <summary>
    /// Resumes one step later by default. When the played chapter and spot are the progress ones,
    /// it resumes at the server's story_step instead: with _playingStep 2 and story_step 3, it goes
    /// to step 3.
    /// </summary>
    private void _RequestCompleteStoryStepCallBack()
    {
        CEO.Instance.ShowLoadingIndicator(false);

        uint next = _playingStep + 1;
        if (_playInfo.SelectedChapter.Chapter == _playInfo.Progress.story_chapter && _playInfo.SelectedSpot.Spot == _playInfo.Progress.story_spot)
        {
            next = _playInfo.Progress.story_step;
        }
        PlayStory(_playInfo, next);
    }
    #endregion Work Flow

    #endregion
    /// <summary>
    /// Persists the selected spot of the running story; does nothing when no story is active.
    /// </summary>
    public void SaveStoryPlayedLocation()
    {
        if (null == _playInfo) return;
        SaveStoryPlayedLocation(_playInfo.SelectedChapter.Difficulty, _playInfo.SelectedChapter.Chapter, _playInfo.SelectedSpot.Spot);
    }

    /// <summary>
    /// Writes "chapter/spot" to prefs and updates the dictionary, which must already have been
    /// built by InitLastPlayedLocation.
    /// </summary>
    private void SaveStoryPlayedLocation(uint difficulty, uint chapter, uint spot)
    {
        MafiaPlayerPrefs.SetString(string.Format("StoryModePlayRecord_{0}", difficulty), string.Format(LocalSaveForm, chapter, spot));
        _saveLastPlayLocations[(int)difficulty] = new Vector2(chapter, spot);
    }

    /// <summary>
    /// Deletes the replay flag, the saved difficulty, each difficulty's per-chapter action records
    /// for chapters 1 through story_chapter, and each play record. In-memory values such as
    /// LastSaveDifficulty and the location dictionary are left as they are.
    /// </summary>
    public void DeleteLocalData()
    {
        MafiaPlayerPrefs.DeleteKey("StoryModeReplayCheck");
        MafiaPlayerPrefs.DeleteKey("StoryModePlayDifficulty");

        if(_story != null)
        {
            for(int i = 0; i < _story.Length; ++i)
            {
                for (int j = 1; j <= (int)_story[i].story_chapter; ++j)
                {
                    MafiaPlayerPrefs.DeleteKey(string.Format("StoryModeActionRecord_{0}_{1}", _story[i].story_difficulty, j));
                }
                MafiaPlayerPrefs.DeleteKey(string.Format("StoryModePlayRecord_{0}", _story[i].story_difficulty));
            }
        }
    }

    public void SaveStorySpotActionLocation(uint difficulty, uint chapter, uint spot)
    {
        // Stored as uint; GetStoryActionLocation reads it back as an int with -1 meaning unset.
        MafiaPlayerPrefs.SetUInt(string.Format("StoryModeActionRecord_{0}_{1}", difficulty, chapter), spot);
    }

    public void SaveStoryReplayCheck(bool isReplay)
    {
        MafiaPlayerPrefs.SetBool("StoryModeReplayCheck", isReplay);
    }

    public bool GetStoryReplayCheck()
    {
        return MafiaPlayerPrefs.GetBool("StoryModeReplayCheck", false);
    }

    /// <summary>
    /// With no saved value, a chapter before the progress chapter saves and returns 999; otherwise
    /// it returns the progress spot minus one. A saved value in the progress chapter that trails by
    /// more than one is replaced: progress spot 6 with saved 3 gives 5. Otherwise the saved value
    /// is returned, so saved 5 gives 5.
    /// </summary>
    public uint GetStoryActionLocation(uint difficulty, uint chapter)
    {
        uint spot = 0;
        var selectedSpot = MafiaPlayerPrefs.GetInt(string.Format("StoryModeActionRecord_{0}_{1}", difficulty, chapter), -1);
        MasterData.WASObject_Story recentlyPlayInfo = null;
        GetRecentlyPlayInfo(out recentlyPlayInfo, difficulty);
        if(selectedSpot == -1)
        {
            if(chapter < recentlyPlayInfo.story_chapter)
            {
                SaveStorySpotActionLocation(difficulty, chapter, 999);
                spot = 999;
            }
            else
            {
                // 현재 진행중인 spot - 1 의 이유 : spot1 은 spot0과 같기 때문에...(변경시 튜토리얼 고려해야함.)
                spot = recentlyPlayInfo.story_spot - 1;
            }
        }
        else if(recentlyPlayInfo.story_chapter == chapter && recentlyPlayInfo.story_spot > selectedSpot + 1)
        {
            // 현재 진행중인 spot - 1 의 이유 : spot1 은 spot0과 같기 때문에...(변경시 튜토리얼 고려해야함.)
            spot = recentlyPlayInfo.story_spot - 1;
        }
        else
        {
            spot = (uint)selectedSpot;
        }

        MafiaDebug.Debug.LogWarning(string.Format("GetStoryActionLocation Result : {0}", spot));

        return spot;
    }
    #region 스토리 보상
    /// <summary>
    /// The box reopens a cooldown of story_box_cooltime_sec seconds after its last open time.
    /// </summary>
    public System.DateTime GetRewardBoxEndTimeData()
    {
        return LastOpenDateTime.AddSeconds(Singleton.Singleton<GlobalValue>.Instance.story_box_cooltime_sec);
    }

    /// <summary>
    /// Needs at least one star and an elapsed cooldown by server time: last opened at T with a
    /// 3600-second cooldown, it opens from T + 1 hour.
    /// </summary>
    public bool CheckStoryBoxOpen()
    {
        if (StarCount == 0)
        {
            return false;
        }
        System.DateTime endTime = GetRewardBoxEndTimeData();
        return (endTime - Util.GetServerTime()).TotalSeconds <= 0;
    }
    #endregion 스토리 보상

    #region Scenario Get Function
    #region ChapterList
    /// <summary>
    /// Returns null when the table is missing or has no entry for the difficulty.
    /// </summary>
    public List<MasterData.MasterStoryChapterInfo> GetChapterList(uint difficulty)
    {
        if (null == ChapterDictionary || !ChapterDictionary.ContainsKey(difficulty))
        {
            return null;
        }
        return ChapterDictionary[difficulty];
    }
    /// <summary>
    /// Returns null if the difficulty has chapters but none with this number.
    /// </summary>
    public MasterData.MasterStoryChapterInfo GetChapterInfo(uint difficulty, uint chapter)
    {
        List<MasterData.MasterStoryChapterInfo> list = GetChapterList(difficulty);
        return list.Find(obj => obj.Chapter == chapter);
    }

    /// <summary>
    /// Scans every difficulty's chapters and returns the first one whose GroupID matches the
    /// spot's, or null.
    /// </summary>
    public MasterData.MasterStoryChapterInfo GetChapterInfo(MasterData.MasterStorySpotInfo info)
    {
        Dictionary<uint, List<MasterData.MasterStoryChapterInfo> >.Enumerator enumData = ChapterDictionary.GetEnumerator();
        while(enumData.MoveNext())
        {
            for(int i = 0; i < enumData.Current.Value.Count; ++i)
            {
                if(info.GroupID == enumData.Current.Value[i].GroupID)
                {
                    return enumData.Current.Value[i];
                }
            }
        }

        return null;
    }
    #endregion ChapterInfos
    #region EpisodeInfos
    public List<MasterData.MasterStoryEpisodeInfo> GetEpisodeInfoList(uint groupID)
    {
        if (MasterTableClassified.Instance.master_episode_dic.ContainsKey(groupID))
        {
            return MasterTableClassified.Instance.master_episode_dic[groupID];
        }
        return null;
    }

    /// <summary>
    /// Null when the group is unknown or has no such episode.
    /// </summary>
    public MasterData.MasterStoryEpisodeInfo GetEpisodeInfo(uint groupID, uint episode)
    {
        List<MasterData.MasterStoryEpisodeInfo> list = GetEpisodeInfoList(groupID);
        return  (list != null) ? list.Find(obj => obj.Episode == episode) : null;
    }
    #endregion EpisodeInfos
    #region SpotInfos
    /// <summary>
    /// 스토리 정보 리스트를 출력
    /// </summary>
    public List<MasterData.MasterStorySpotInfo> GetMasterSpotInfoList(uint difficulty, uint chapter)
    {
        List<MasterData.MasterStoryChapterInfo> mapList = ChapterDictionary[difficulty];
        MasterData.MasterStoryChapterInfo chapterInfo = mapList.Find(obj => obj.Chapter == chapter);
        return SpotDictionary[chapterInfo.GroupID];
    }

    /// <summary>
    /// 스토리 정보 리스트를 출력
    /// </summary>
    public MasterData.MasterStorySpotInfo GetMasterSpotInfo(uint difficulty, uint chapter, uint spot)
    {
        List<MasterData.MasterStoryChapterInfo> mapList = ChapterDictionary[difficulty];
        MasterData.MasterStoryChapterInfo chapterInfo = mapList.Find(obj => obj.Chapter == chapter);

        if (chapterInfo == null)
        {
            return null;
        }

        List<MasterData.MasterStorySpotInfo> sceneList = SpotDictionary[chapterInfo.GroupID];
        return sceneList.Find(obj => obj.Spot == spot);
    }
    #endregion SpotInfos
    /// <summary>
    /// 스토리의 최근 진행 상황을 출력
    /// </summary>
    public bool GetRecentlyPlayInfo(out MasterData.WASObject_Story info, uint difficulty)
    {
        info = null;

        if (_story == null)
        {
            return false;
        }
        if (_story.Length < difficulty)
        {
            info = null;
        }
        else
        {
            for (int i = 0; i < _story.Length; ++i)
            {
                if (difficulty == _story[i].story_difficulty)
                {
                    info = _story[i];
                    break;
                }
            }
        }
        return (null != info);
    }
    #endregion

    public void TutorialFlowNext()
    {
        // Advances only while a tutorial is running; otherwise the call is ignored.
        if (!Singleton.Singleton<TutorialManager>.Instance.isPlaying) return;

        _NextStep();
    }

    /// <summary>
    /// Works only on difficulty 1 progress. If that progress sits at the given spot, it completes
    /// steps until the spot changes; otherwise callback runs at once.
    /// </summary>
    public void ForcedComplete(uint spot, System.Action callback)
    {
        MasterData.WASObject_Story progress = null;
        Singleton.Singleton<ScenarioManager>.Instance.GetRecentlyPlayInfo(out progress, 1);

        if (progress.story_spot == spot)
        {
            StartCoroutine(_ForcedComplete(progress, callback));
        }
        else
        {
            if (callback != null)
            {
                callback();
            }
        }
    }

    /// <summary>
    /// _stepDone starts true and is not cleared when a request is sent, so the loop calls
    /// RequestCompleteStep every frame. The _IsAlreadyRequestCompleteStep guard drops the calls
    /// made while one is in flight. Each completed request reads difficulty 1 progress again.
    /// </summary>
    IEnumerator _ForcedComplete(MasterData.WASObject_Story info, System.Action callback)
    {
        MasterData.MasterStorySpotInfo spotData = GetMasterSpotInfo(info.story_difficulty, info.story_chapter, info.story_spot);

        bool _done = false;
        bool _stepDone = true;
        uint _requestStep = info.story_step;
        uint _startSpot = info.story_spot;

        while (!_done)
        {
            if (_stepDone)
            {
                RequestCompleteStep(info.story_difficulty, info.story_chapter, info.story_spot, _requestStep, () => 
                {
                    MasterData.WASObject_Story r_progress = null;
                    Singleton.Singleton<ScenarioManager>.Instance.GetRecentlyPlayInfo(out r_progress, 1);

                    _requestStep = r_progress.story_step;
                    _stepDone = true;
                    // The loop ends once the progress spot differs from the starting spot, i.e.
                    // the server has moved past it.
                    _done = _startSpot != r_progress.story_spot;
                });
            }
            yield return null;
        }

        if (callback != null)
        {
            callback();
        }
    }
}
