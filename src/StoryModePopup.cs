/*
 * Drives the story mode screen: StoryPanel objects indexed by StoryModePanel (episode, chapter,
 * spot), a row of difficulty buttons and a background for each difficulty. Navigation goes through
 * ChangePanel, which exits the current panel and stores the data it returned. It then switches
 * ActivePanelType and enters the next panel with data from GetCurrectPanelData. When
 * SelectedChapterInfo or SelectedEpisodeInfo is unset, GetCurrectPanelData fills it from
 * ScenarioManager's last saved difficulty, chapter and spot. On open and on scenario updates,
 * CalcCurrectPanel picks the panel from the previous game zone and the battle result. UpdateUI
 * then refreshes the background and every difficulty button's lock and selection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using MafiaDebug;
using MasterData;
using MafiaPacket;
using Singleton;

/// <summary>
/// Pairs a panel with a depth that Restore writes back onto it; PopupDepthRestore applies the whole
/// list when the tutorial refreshes.
/// </summary>
[System.Serializable]
public class StoryModeDepthData
{
    public UIPanel panel;
    public int depth;
    public void Restore()
    {
        panel.depth = depth;
    }
}

/// <summary>
/// One difficulty button: Lock mirrors LockUI's active state, and OnSelect and OnRelease swap the
/// outline and the button's normal sprite name.
/// </summary>
[System.Serializable]
public class DifficultyButtonUI
{
    public GameObject OutLine;
    public GameObject LockUI;
    public UIButton Button;

    public string selectedSpirteName = "Common_Button_02_Upgrade";
    public string unselectedSpirteName = "Common_Button_Story_Normal";

    /// <summary>
    /// Difficulty 1 is never locked. For a higher difficulty N, the button locks when difficulty
    /// N-1's recent play record is at chapter 1 or when chapter 1 of N is not AVAILABLE_CHAPTER;
    /// e.g. Init(2) reads difficulty 1's record and difficulty 2 chapter 1's status.
    /// </summary>
    public void Init(uint Difficulty)
    {
        // Every Init clears the selected look, so the chosen button must get OnSelect afterwards,
        // as UpdateUI does.
        OnRelease();

        if (Difficulty == 1)
        {
            Lock = false;
            return;
        }
        
		
		WASObject_Story recentlyPlayInfo = null;
        Singleton.Singleton<ScenarioManager>.Instance.GetRecentlyPlayInfo(out recentlyPlayInfo, Difficulty - 1);
        
		MasterStoryChapterInfo masterChapterInfo = Singleton.Singleton<ScenarioManager>.Instance.GetChapterInfo(Difficulty, 1);
		
        Lock = (recentlyPlayInfo.story_chapter == 1 || masterChapterInfo.ChapterStatusType != DefsScenario.ChapterStatus.AVAILABLE_CHAPTER);
    }

    public void OnSelect()
    {
        OutLine.SetActive(true);
        Button.normalSprite = selectedSpirteName;
    }

    public void OnRelease()
    {
        OutLine.SetActive(false);
        Button.normalSprite = unselectedSpirteName;
    }

    public bool Lock
    {
        get { return LockUI.activeSelf; }
        set { LockUI.SetActive(value); }
    }
}

public class StoryModePopup : PopupBase
{
    [SerializeField]
    private StoryPanel[] panels;

    [SerializeField]
    private UITexture background;

    [SerializeField]
    private DifficultyButtonUI[] buttons;

    [SerializeField]
    private GameObject TouchLockPanel;

    [SerializeField]
    private GameObject DifficultyChagneEffect;

    [SerializeField]
    private List<StoryModeDepthData> DepthList;


//---------------------------------
// 임시 테스트 코드
//---------------------------------
	public void TestFamilyWaveBattleSearch()
	{
		// Builds a fixed story battle at difficulty 1, chapter 1, spot 1, step 1 on map 1 and
		// requests a match. Outside a tutorial, the preloading popup opens first and the battle
		// starts from its callback.
		PVE_Story_BattleInfo _storyBattleInfo = new PVE_Story_BattleInfo();

        _storyBattleInfo.difficulty = 1;
        _storyBattleInfo.chapter = 1;
        _storyBattleInfo.spot = 1;
        _storyBattleInfo.step = 1;
        _storyBattleInfo.PVEBattleType = MafiaPacket.BattleType.PVE_Story;
        _storyBattleInfo.mapId = 1;
		
        if( Singleton<TutorialManager>.Instance.isPlaying == false)
        {
        	PopupManager.Open<StoryPreLoadingPopup>(StoryPreLoadingPopup.StoryPreloadingType.Story , (x)=>{
        		Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.OpenBattle(MafiaPacket.BattleType.PVE_Story, _storyBattleInfo );
        		Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GameSceneNetCtrl.Req_WAS_Match();
        	});
        }
        else
        {
        	Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.OpenBattle(MafiaPacket.BattleType.PVE_Story, _storyBattleInfo );
        	Singleton.Singleton<GameManager>.Instance.battleSceneManagerHolder.GameSceneNetCtrl.Req_WAS_Match();
        }
	}
//---------------------------------

    private MasterStoryChapterInfo SelectedChapterInfo;
    private EpisodeInfo SelectedEpisodeInfo;

    /// <summary>
    /// True when there is no background texture yet or its name differs from the selected
    /// difficulty's texture, e.g. difficulty 3 expects "Story_Difficulty_Texture_3"; false while no
    /// chapter is selected.
    /// </summary>
    private bool isDifficultyChanged
    {
        get
        {
            if (SelectedChapterInfo == null || background == null) { return false; }

            return background.mainTexture == null || !background.mainTexture.name.Equals(string.Format("Story_Difficulty_Texture_{0}", SelectedChapterInfo.Difficulty));
        }   
    }

    public StoryModePanel ActivePanelType { get; private set; }
    /// <summary>
    /// Panels are indexed by the enum value, so the panels array must follow StoryModePanel's
    /// order; INVAILD gives null.
    /// </summary>
    private StoryPanel activePanel
    {
        get
        {
            if (ActivePanelType == StoryModePanel.INVAILD) { return null; }

            return panels[(int)ActivePanelType];
        }
    }

	Coroutine _closeLoadingPage = null;
	bool IsReplaying = false;

    public override void OnOpenEnter(object data, System.Action callback)
    {
        // Captured before OnOpenEnd, where CalcCurrectPanel reads it, and cleared right after the
        // first panel is chosen.
        IsReplaying = Singleton.Singleton<ScenarioManager>.Instance.IsReplaying;

        // SetTouchLock stays subscribed until OnCloseEnd. Sending false right away clears any lock
        // left from earlier.
        RadioStation.OnStoryModeTouchLock += SetTouchLock;
        RadioStation.StoryModeTouchLock(false);

        PopupManager.UpdateData<MoneyBarPopup>(new MoneyBarPopupData(MoneyBarType.BackGoldCash, Localization.Get("Label_Episode")));
        RadioStation.OnPopupBack.Add(new BackButtonData(this.popupBaseData.id, new RadioStation.DefaultVoid(this.OnBackButton)));
        base.OnOpenEnter(data, callback);
    }

    public void OnEnable()
    {
        RadioStation.OnScenarioUpdated += InvokeRefresh;
        // The tutorial depth hook is added only if a tutorial is playing at enable time, and
        // PopupDepthRestore unsubscribes itself on its first call.
        if (Singleton<TutorialManager>.Instance.isPlaying)
        {
            RadioStation.OnTutorialRefresh += PopupDepthRestore;
        }
    }

    public void OnDisable()
    {
        RadioStation.OnScenarioUpdated -= InvokeRefresh;
    }

    private void PopupDepthRestore()
    {
        RadioStation.OnTutorialRefresh -= PopupDepthRestore;
        if( DepthList != null)
        {
            for(int i=0;i < DepthList.Count; i++)
            {
                DepthList[i].Restore();
            }
        }
    }

    public void InvokeRefresh()
    {
        // Scenario updates rebuild the panel 0.1 seconds later through a string-named Invoke of
        // RefreshPanel.
        this.Invoke("RefreshPanel", 0.1f);
    }

    private void RefreshPanel()
    {
        StoryModePanel panel = CalcCurrectPanel();
        ChangePanel(GetCurrectPanelData(panel), panel);
    }

    public override void OnOpenEnd()
    {
        StoryModePanel panel = CalcCurrectPanel();
        ChangePanel(GetCurrectPanelData(panel), panel);

	IsReplaying = false;

        base.OnOpenEnd();

        // 로딩 페이지 비활성화 딜레이 호출로 변경
        if (_closeLoadingPage != null) this.StopCoroutine(_closeLoadingPage);
        // Hides the loading object one frame after opening; a coroutine still waiting from an
        // earlier open is stopped first.
        _closeLoadingPage = this.StartCoroutine(_DisableLoadingObject());
    }

    IEnumerator _DisableLoadingObject()
    {
        yield return null;
        mfSceneManager.Instance.EnableLoadingObject(false);
    }

    public override void OnCloseEnd()
    {
        // Clearing both selections makes the next open recompute them from ScenarioManager's saved
        // state.
        base.OnCloseEnd();
        RadioStation.OnStoryModeTouchLock -= SetTouchLock;

        SelectedChapterInfo = null;
        SelectedEpisodeInfo = null;

        for (int i = 0; i < panels.Length; i++)
        {
            panels[i].Exit();
        }
    }

    private void SetTouchLock(bool forceLock)
    {
        if (TouchLockPanel != null)
        {
            TouchLockPanel.SetActive(forceLock);
        }
    }

    public void OnBackButton()
    {
        object param = null;
        StoryModePanel next = StoryModePanel.INVAILD;

        // From chapter, spot or no panel, back goes to the episode panel with the selected chapter
        // and registers this handler on OnPopupBack again; from episodes it leaves for the lobby.
        switch (ActivePanelType)
        {
            case StoryModePanel.INVAILD:
            case StoryModePanel.CHAPTER:
            case StoryModePanel.SPOT:
                param = SelectedChapterInfo;
                next = StoryModePanel.EPISODE;
                RadioStation.OnPopupBack.Add(new BackButtonData(this.popupBaseData.id, new RadioStation.DefaultVoid(this.OnBackButton)));
                break;
            case StoryModePanel.EPISODE:
                mfSceneManager.Instance.ChangeGameZone(GAME_ZONE_TYPE.Lobby, null);
                return;
        }

        if (activePanel != null)
        {
            activePanel.ExitPanel();
            activePanel.gameObject.SetActive(false);
        }

        ActivePanelType = next;
        // The episode panel is entered directly here, so ExcuteData does not run for this step.
        activePanel.gameObject.SetActive(true);
        activePanel.EnterPanel(param, ChangePanel);
        UpdateUI();
    }

    public void OnSelectDifficulty(uint _difficulty)
    {
        // Picking the current difficulty does nothing, and a locked one shows a warning. buttons
        // is indexed by difficulty minus one, e.g. difficulty 2 maps to buttons[1].
        if (SelectedChapterInfo.Difficulty == _difficulty) { return; }

        if (buttons[_difficulty - 1].Lock)
        {
            SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Info_Msg_Locked_Chapter"), SimpleInfoPopupData.SimpleInfoType.Warning);
            return;
        }

		// The save comes first because UpdateByDifficulty reads LastSaveDifficulty and
		// LastSaveChapter to choose the chapter.
		Singleton<ScenarioManager>.Instance.SaveDifficulty(_difficulty);

		UpdateByDifficulty();

        activePanel.EnterPanel(GetCurrectPanelData(ActivePanelType), ChangePanel);
        UpdateUI();
    }
	
	public void UpdateByDifficulty()
	{
		SelectedChapterInfo = Singleton.Singleton<ScenarioManager>.Instance.GetChapterInfo(Singleton.Singleton<ScenarioManager>.Instance.LastSaveDifficulty, Singleton.Singleton<ScenarioManager>.Instance.LastSaveChapter);
        SelectedEpisodeInfo = GetEpisodeInfo(SelectedChapterInfo);
	}

    public void ShowChapterPopup()
    {
        // The chapter popup reports its choice to UpdateChapter, which keeps the difficulty and
        // re-enters the active panel.
        PopupManager.Open<StoryChapterSelectPopup>(new StoryChapterPopupData(SelectedChapterInfo.Difficulty, SelectedChapterInfo.Chapter, UpdateChapter));
    }

    private void UpdateChapter(uint _chapter)
    {
        SelectedChapterInfo = Singleton.Singleton<ScenarioManager>.Instance.GetChapterInfo(SelectedChapterInfo.Difficulty, _chapter);
        SelectedEpisodeInfo = GetEpisodeInfo(SelectedChapterInfo);

        activePanel.EnterPanel(GetCurrectPanelData(ActivePanelType), ChangePanel);
        UpdateUI();
    }

    public void ChangePanel(object _data, StoryModePanel nextPanel)
    {
        // An INVAILD target is ignored. The leaving panel stays visible only if its IsAlwaysShow
        // is set.
        if (nextPanel == StoryModePanel.INVAILD) { return; }

        if (activePanel != null)
        {
            activePanel.ExitPanel();
            activePanel.gameObject.SetActive(activePanel.IsAlwaysShow);
        }

        ClearData();
        // The returned data is applied under the old ActivePanelType, before it changes.
        // Chapter-panel data becomes SelectedChapterInfo, and EpisodeInfo from the episode panel
        // becomes SelectedEpisodeInfo.
        ExcuteData(_data);

        ActivePanelType = nextPanel;

        activePanel.gameObject.SetActive(true);
        activePanel.EnterPanel(GetCurrectPanelData(nextPanel), ChangePanel);
        UpdateUI();
    }

    private void UpdateUI()
    {
        if (isDifficultyChanged)
        {
            // The background loads and the change effect shows only when the texture differs;
            // DifficultyChangeEffectDone hides the effect again.
            background.mainTexture = ResourceManager.Instance.LoadAsset<Texture>(ScenarioManager.StoryTextureAssetBundleName, string.Format("Story_Difficulty_Texture_{0}", SelectedChapterInfo.Difficulty));
            DifficultyChagneEffect.SetActive(true);
        }

        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].Init((uint)(i + 1));
        }

        // Requires a selected chapter; e.g. difficulty 3 selects buttons[2].
        buttons[SelectedChapterInfo.Difficulty - 1].OnSelect();
    }

    public void DifficultyChangeEffectDone()
    {
        DifficultyChagneEffect.SetActive(false);
    }

    #region LinkMethod

    private StoryModePanel CalcCurrectPanel()
    {
        // Returning from the shop keeps the current panel.
        if (mfSceneManager.Instance.prevZone == GAME_ZONE_TYPE.Shop)
        {
            return ActivePanelType;
        }
        else if (mfSceneManager.Instance.prevZone == GAME_ZONE_TYPE.Battle)
        {
            // After a battle in scenario play, the battle end is broadcast and spots are shown; a
            // replay or a loss also returns to spots. A win at saved spot 1 clears the chapter and
            // shows episodes. Otherwise the saved spot is compared with the one before it: spot 5
            // in episode 2 after spot 4 in episode 1 goes to episodes, and both in episode 2 stays
            // on spots.
            if (Singleton<ScenarioManager>.Instance.IsPlaying)
            {
                RadioStation.ScenarioBattleEnd();
                return StoryModePanel.SPOT;
            }
            else if (IsReplaying || !Singleton<ScenarioManager>.Instance.PlayWin)
            {
                return StoryModePanel.SPOT;
            }
            else if (Singleton<ScenarioManager>.Instance.LastSaveSpot == 1)
            {
                SelectedChapterInfo = null;
                return StoryModePanel.EPISODE;   
            }
            else
            {
                MasterStorySpotInfo preinfo = Singleton<ScenarioManager>.Instance.GetMasterSpotInfo(Singleton<ScenarioManager>.Instance.LastSaveDifficulty, Singleton<ScenarioManager>.Instance.LastSaveChapter, Singleton<ScenarioManager>.Instance.LastSaveSpot - 1);
                MasterStorySpotInfo currinfo = Singleton<ScenarioManager>.Instance.GetMasterSpotInfo(Singleton<ScenarioManager>.Instance.LastSaveDifficulty, Singleton<ScenarioManager>.Instance.LastSaveChapter, Singleton<ScenarioManager>.Instance.LastSaveSpot);
            
                if (currinfo.Episode != preinfo.Episode)
                {
                    return StoryModePanel.EPISODE;
                }

                return StoryModePanel.SPOT;
            }
        }
        else
        {
            // From any other zone the current panel is kept, or episodes are shown on the first
            // open.
            if (ActivePanelType == StoryModePanel.INVAILD)
            {
                return StoryModePanel.EPISODE;
            }
            else
            {
                return ActivePanelType;
            }
        }
    }

    private void ExcuteData(object data)
    {
        switch (ActivePanelType)
        {
            case StoryModePanel.CHAPTER:
                SelectedChapterInfo = (MasterStoryChapterInfo)data;
                break;
            case StoryModePanel.EPISODE:
                if (data is EpisodeInfo)
                {
                    SelectedEpisodeInfo = (EpisodeInfo)data;
                }
                break;
            case StoryModePanel.SPOT:
                break;
        }
    }

    private object GetCurrectPanelData(StoryModePanel panel)
    {
        switch (panel)
        {
            case StoryModePanel.CHAPTER:
                // The chapter panel receives a difficulty number: the selected chapter's, else the
                // last saved one.
                return SelectedChapterInfo == null ? Singleton<ScenarioManager>.Instance.LastSaveDifficulty : SelectedChapterInfo.Difficulty;
            case StoryModePanel.EPISODE:
                // During a tutorial the local scenario data is deleted and difficulty 1, chapter 1
                // is forced.
                if (Singleton<TutorialManager>.Instance.isPlaying)
                {
                    Singleton.Singleton<ScenarioManager>.Instance.DeleteLocalData();
                    SelectedChapterInfo = Singleton<ScenarioManager>.Instance.GetChapterInfo(1, 1);
                    return SelectedChapterInfo;
                }
                else
                {
                    if (SelectedChapterInfo == null)
                    {
                        SelectedChapterInfo = Singleton<ScenarioManager>.Instance.GetChapterInfo(Singleton<ScenarioManager>.Instance.LastSaveDifficulty, Singleton<ScenarioManager>.Instance.LastSaveChapter);
                    }

                    // A saved chapter that is not available falls back to the previous one, e.g. a
                    // locked chapter 4 gives chapter 3 at the saved difficulty.
                    if (SelectedChapterInfo.ChapterStatusType != DefsScenario.ChapterStatus.AVAILABLE_CHAPTER)
                    {
                        SelectedChapterInfo = Singleton<ScenarioManager>.Instance.GetChapterInfo(Singleton<ScenarioManager>.Instance.LastSaveDifficulty, Singleton<ScenarioManager>.Instance.LastSaveChapter - 1);
                    }

                    return SelectedChapterInfo;
                }
            case StoryModePanel.SPOT:
                if (Singleton<TutorialManager>.Instance.isPlaying)
                {
                    SelectedEpisodeInfo = GetEpisodeInfo(SelectedChapterInfo);
                    return SelectedEpisodeInfo;
                }
                else
                {
                    // A missing episode is derived from the saved difficulty and chapter; null is
                    // returned when none is found.
                    if (SelectedEpisodeInfo == null)
                    {
						UpdateByDifficulty();
                    }

                    if (SelectedEpisodeInfo != null) { return SelectedEpisodeInfo; }
                }
                break;
            default:
                break;
        }

        return null;
    }

    private void ClearData()
    {
        if (ActivePanelType == StoryModePanel.INVAILD) { return; }
        if (ActivePanelType == StoryModePanel.SPOT) { return; }
        if (ActivePanelType == StoryModePanel.EPISODE) { return; }
        if (ActivePanelType == StoryModePanel.CHAPTER) { return; }
    }

    private uint GetChpater(uint _difficutly)
    {
        WASObject_Story recentlyPlayInfo = null;
        Singleton.Singleton<ScenarioManager>.Instance.GetRecentlyPlayInfo(out recentlyPlayInfo, _difficutly);

        return recentlyPlayInfo.story_chapter;
    }

    /// <summary>
    /// Finds the episode holding the saved spot in this chapter and falls back to the chapter's
    /// first spot when the saved spot is absent, e.g. saved spot 7 in a chapter of spots 1 to 6
    /// uses spot 1's episode. The spot list must not be empty.
    /// </summary>
    private EpisodeInfo GetEpisodeInfo(MasterStoryChapterInfo _chapter)
    {
        List<MasterStorySpotInfo> SpotList = Singleton<ScenarioManager>.Instance.GetMasterSpotInfoList(_chapter.Difficulty, _chapter.Chapter);

        EpisodeList spotInfo = new EpisodeList(_chapter, SpotList);

        MasterStorySpotInfo currectSpot = SpotList.Find(obj => obj.Spot == Singleton<ScenarioManager>.Instance.LastSaveSpot);

        if(currectSpot == null)
        {
            currectSpot = SpotList[0];
        }

        return spotInfo.EpisodeInfoList.Find(obj=> obj.Episode == currectSpot.Episode);
    }

    #endregion
}
