/*
 * Story mode panel for one episode's spots: it picks a default spot, fills the grid, shows the
 * selected spot's details and the reward box, and starts play or cut-scene replay. While enabled,
 * PlayAction handles RadioStation.OnActionStarted with the cleared and next spot objects.
 * PlayAction locks touch, rewinds the box by one star, prepares the cells, saves the action
 * location and starts the action FSM. PlayIncreaseStar animates the box, and ActionAllDone clears
 * the FSM targets, reselects a spot and unlocks touch. SpotActionActivate freezes grid selection
 * during that sequence.
 */
using System;
using UnityEngine;
using MasterData;
using MafiaDebug;
using HutongGames.PlayMaker;
using Singleton;

public class StorySpotPanel : StoryPanel {
    [SerializeField]
    StorySpotGrid _Grid;
	public PlayMakerFSM actionFSM;
	public StorySpotUI UI;
    public StoryBoxUI BoxUI;

    StorySpotGridCell _clearSpot;
    StorySpotGridCell _nextSpot;

    EpisodeInfo _EpisodeInfo;
	MasterStorySpotInfo _SelectedSpotInfo;
    bool SpotActionActivate;

    public void OnEnable()
    {
        RadioStation.OnActionStarted += this.PlayAction;
    }

    public void OnDisable()
    {
        RadioStation.OnActionStarted -= this.PlayAction;
    }

    protected override void Initialize (object data)
	{
		// Cleared first, because CalcDefaultSelectSpotIndex returns an existing selection before
		// anything else.
		_SelectedSpotInfo = null;
		_EpisodeInfo = (EpisodeInfo)data;

		uint selectedSpotIdx = CalcDefaultSelectSpotIndex();

		// The grid is filled before OnSelect, which indexes its cells.
		_Grid.SetSpotList(_EpisodeInfo, selectedSpotIdx);
		OnSelect(selectedSpotIdx);

        BoxUI.UpdateRewardBoxUI(Singleton<ScenarioManager>.Instance.StarCount);
    }
    
    public override void Exit()
    {
        base.Exit();

        _SelectedSpotInfo = null;
        _EpisodeInfo = null;

        SpotActionActivate = false;
    }

	/// <summary>
	/// Returns a spot number. It returns the current selection if there is one. Otherwise, when the
	/// last saved difficulty matches, it returns the first spot that is either the saved spot in
	/// the saved chapter or currently playing. Failing both, it returns the last spot. Because
	/// &amp;&amp; binds tighter than ||, a PLAYING spot matches even when the saved chapter
	/// differs.
	/// </summary>
	public uint CalcDefaultSelectSpotIndex()
	{
		if(_SelectedSpotInfo != null)
		{
			return _SelectedSpotInfo.Spot;
		}

		if(Singleton<ScenarioManager>.Instance.LastSaveDifficulty == _EpisodeInfo.Difficulty)
		{
			for(int i = 0; i < _EpisodeInfo.SpotList.Count; ++i)
			{
				if(Singleton<ScenarioManager>.Instance.LastSaveChapter == _EpisodeInfo.Chapter
					&& _EpisodeInfo.SpotList[i].Spot == Singleton<ScenarioManager>.Instance.LastSaveSpot
					|| _EpisodeInfo.SpotList[i].GetStatus() == DefsScenario.EpisodeStatus.PLAYING)
				{
					return _EpisodeInfo.SpotList[i].Spot;
                }
			}
        }

        return _EpisodeInfo.SpotList[_EpisodeInfo.SpotList.Count - 1].Spot;
    }

    public override void UpdateUI()
    {
	    UI.UpdateUI(_EpisodeInfo, _SelectedSpotInfo);

        base.UpdateUI();
    }
    
    public override void OnSelect(uint spot)
	{
		// Find yields null when no spot has this number.
		_SelectedSpotInfo = _EpisodeInfo.SpotList.Find(obj => { return obj.Spot == spot; });

        // During a spot action, the grid highlight is left alone and only the details UI
        // refreshes.
        if(!SpotActionActivate)
		    _Grid.SelectedSpot (_SelectedSpotInfo);

		UpdateUI();
	}

	/// <summary>
	/// A rewarded spot replays with its StepCheck value and needs a remaining replay count; any
	/// other spot starts at step 1. The played location is saved in every case, including when a
	/// replay is refused.
	/// </summary>
	public void PlaySpot()
	{
		if(_SelectedSpotInfo.GetStatus(_EpisodeInfo.Difficulty, _EpisodeInfo.Chapter) == DefsScenario.EpisodeStatus.REWARDED)
		{
			if(Singleton<ScenarioManager>.Instance.RemainReplayCount > 0)
			{
				Singleton<ScenarioManager>.Instance.PlayStory(new StoryPlayInfo(_SelectedSpotInfo), _SelectedSpotInfo.StepCheck);
			}
			else
			{
				SimpleInfoPopup.ShowSimpleInfo(Localization.Get ("Story_RemainCount_0"), SimpleInfoPopupData.SimpleInfoType.Warning);
			}
		}
		else
		{
			Singleton<ScenarioManager>.Instance.PlayStory(new StoryPlayInfo(_SelectedSpotInfo), 1);
		}

		Singleton<ScenarioManager>.Instance.SaveStoryPlayedLocation();
	}

    public void ReplayCutScene()
    {
        if (_SelectedSpotInfo == null)
        {
            return;
        }

        if (!Singleton<ScenarioManager>.Instance.CutSceneReplayActivate)
        {
            return;
        }

        Singleton<ScenarioManager>.Instance.ReplayCutScenes(_SelectedSpotInfo);
    }

    public void PlayAction(UnityEngine.GameObject ClearSpotObject, UnityEngine.GameObject NextSpotObject)
    {
        RadioStation.StoryModeTouchLock(true);

        // One star fewer is shown so that PlayIncreaseStar can later animate the box up to the
        // current count.
        BoxUI.UpdateRewardBoxUI(Singleton<ScenarioManager>.Instance.StarCount - 1);

        SpotActionActivate = true;

        MafiaDebug.Debug.LogWarning("PlayAction");

        FsmGameObject ClearTarget = actionFSM.FsmVariables.GetFsmGameObject("ClearTarget");
        FsmGameObject NextTarget = actionFSM.FsmVariables.GetFsmGameObject("NextTarget");
        ClearTarget.Value = ClearSpotObject;
        NextTarget.Value = NextSpotObject;

        if (ClearSpotObject != null)
        {
            _clearSpot = ClearSpotObject.GetComponent<StorySpotGridCell>();
            _clearSpot.ActionClearSpotSetting();
        }

        if (NextSpotObject != null)
        {
            _nextSpot = NextSpotObject.GetComponent<StorySpotGridCell>();
            _nextSpot.ActionNextSpotSetting();
        }

        // With no cleared spot cell, the box is shown at the current count and the action finishes
        // at once, without saving a location.
        if (_clearSpot == null)
        {
            BoxUI.UpdateRewardBoxUI(Singleton<ScenarioManager>.Instance.StarCount);
            ActionAllDone();
            return;
        }

        // The cleared spot's number is saved per difficulty and chapter before the FSM starts.
        uint SaveLocation = _clearSpot.Spot;

        Singleton<ScenarioManager>.Instance.SaveStorySpotActionLocation(
            _EpisodeInfo.Difficulty,
            _EpisodeInfo.Chapter,
            SaveLocation);

        actionFSM.SendEvent("PlayAction");

        MafiaDebug.Debug.LogWarning(string.Format("StorySpotPanel PlayAction SaveData D: {0} C: {1} S: {2}", 
            _EpisodeInfo.Difficulty,
            _EpisodeInfo.Chapter,
            SaveLocation));
    }

    /// <summary>
    /// Starts the box's star animation and advances the action FSM.
    /// </summary>
    public void PlayIncreaseStar()
    {
        MafiaDebug.Debug.LogWarning("PlayIncreaseStar Action");

        BoxUI.ActionStart();

        actionFSM.SendEvent("ActionDone");
    }

    public void ActionAllDone()
    {
        MafiaDebug.Debug.LogWarning("ActionAllDone");

        FsmGameObject ClearTarget = actionFSM.FsmVariables.GetFsmGameObject("ClearTarget");
        FsmGameObject NextTarget = actionFSM.FsmVariables.GetFsmGameObject("NextTarget");
        ClearTarget.Value = null;
        NextTarget.Value = null;

        // The flag is reset before OnSelect so that the grid highlight updates again.
        SpotActionActivate = false;

        actionFSM.SendEvent("Start");
        OnSelect(CalcDefaultSelectSpotIndex());

        RadioStation.StoryModeTouchLock(false);

        // Both cells are restored after reselection, and their references are dropped for the next
        // action.
        if(_clearSpot != null)
        {
            _clearSpot.ActionDoneSetting();
            _clearSpot = null;
        }

        if(_nextSpot != null)
        {
            _nextSpot.ActionDoneSetting();
            _nextSpot = null;
        }
    }

    public void OnEquipGun()
    {
        PopupManager.Open<EquipPresetPopup>();
    }
}
