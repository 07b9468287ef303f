/*
 * Episode selection panel of story mode. Initialize takes a chapter record, and UpdateUI builds an
 * EpisodeList for it and fills the grid, with SelectEpisode as the selection callback. Choosing an
 * episode locks touch and runs PlayPagePerformance. That coroutine flies a copy of the chosen item
 * toward Target along curves, then ChangePanel moves on and touch is unlocked. OnSelect records
 * the matching EpisodeInfo that GetChangeParam hands on, and the chapter popup re-enters
 * Initialize with another chapter of the same difficulty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Singleton;

public class StoryEpisodePanel : StoryPanel
{
    [SerializeField] StoryEpisodeGrid _grid = null;
    [SerializeField] UILabel ChapterName = null;
    [SerializeField] UILabel ChapterCount = null;
    [SerializeField] UISprite ChapterSprite = null;
    public StoryBoxUI BoxUI = null;
    public GameObject[] Performances;

    public GameObject Target = null;
    public float PerformanceDuration = 1f;
    public AnimationCurve X_Pos_Curve;
    public AnimationCurve Y_Pos_Curve;
    public AnimationCurve RotateCurve;

    MasterData.MasterStoryChapterInfo _data;
    EpisodeList _EpisodeInfo;
    EpisodeInfo _SelectedEpisodeInfo;

    Coroutine _PagePerformance;

    GameObject copyObject;
    GameObject lastSelectObject = null;

    public void OnEnable()
    {
        
    }

    public void OnDisable()
    {
        
    }

    protected override void Initialize(object selectedChapter)
    {
        _data = selectedChapter as MasterData.MasterStoryChapterInfo;


        // A copy left over from an interrupted flight is removed, and the hidden original is shown
        // again, before the refresh.
        if(copyObject != null)
        {
            Destroy(copyObject);
            copyObject = null;
        }

        if(lastSelectObject!=null && !lastSelectObject.activeSelf)
        {
            lastSelectObject.SetActive(true);
        }
        UpdateUI();
    }

    protected override object GetChangeParam()
    {
        // Set by OnSelect; null until then, or when no episode matched.
        return _SelectedEpisodeInfo;
    }

    protected override StoryModePanel GetNextPanel()
    {
        return StoryModePanel.SPOT;
    }

    public override void Exit()
    {
        base.Exit();
        _data = null;
        _EpisodeInfo = null;
        _SelectedEpisodeInfo = null;

        // Stopping the animation here skips its closing steps, so the copy is destroyed
        // explicitly.
        if(_PagePerformance != null)
        {
            StopCoroutine(_PagePerformance);
            _PagePerformance = null;
        }

        if(copyObject != null)
        {
            Destroy(copyObject);
            copyObject = null;
        }

        lastSelectObject = null;
    }

    public override void UpdateUI()
    {
        // The list is rebuilt only when none exists or the chapter or difficulty differs.
        // Re-entering the same chapter just refreshes the grid and replays its animation.
        if (_EpisodeInfo == null || _EpisodeInfo.SelectedDifficulty != _data.Difficulty || _EpisodeInfo.SelectedChapter != _data.Chapter)
        {
            List<MasterData.MasterStorySpotInfo> _spotlist = Singleton<ScenarioManager>.Instance.GetMasterSpotInfoList(_data.Difficulty, _data.Chapter);
            _EpisodeInfo = new EpisodeList(_data, _spotlist);
            _grid.SetEpisodeList(_EpisodeInfo, SelectEpisode);

            // Chapter number is zero-padded to two digits, e.g. chapter 3 gives
            // UI_Story_Chapter_IconBG_03.
            ChapterSprite.spriteName = string.Format("UI_Story_Chapter_IconBG_{0:00}", _data.Chapter);
            ChapterCount.text = Localization.Format("Code_Chapter", _EpisodeInfo.SelectedChapter);
            ChapterName.text = Localization.Get(_EpisodeInfo.ChapterName);
        }
        else
        {
            _grid.UpdateList();
            _grid.PlayPerformance();
        }

        for (int i = 0; i < Performances.Length; i++)
        {
            // Deactivating and then activating makes Unity call OnEnable again on their
            // components, restarting what they play on enable.
            Performances[i].SetActive(false);
            Performances[i].SetActive(true);
        }
        BoxUI.UpdateRewardBoxUI(Singleton<ScenarioManager>.Instance.StarCount);
        base.UpdateUI();
    }

    protected void SelectEpisode(uint episode, GameObject selectObject)
    {
        // Touch stays locked until PlayPagePerformance finishes.
        RadioStation.StoryModeTouchLock(true);

        if (_PagePerformance != null)
        {
            StopCoroutine(_PagePerformance);
            _PagePerformance = null;
        }

        _PagePerformance = StartCoroutine(PlayPagePerformance(episode, selectObject));

        _grid.OnExitEpisodePanel();
    }

    IEnumerator PlayPagePerformance(uint episode, GameObject selectObject)
    {
        // Without a target, or with zero duration, the panel changes at once and no copy is made.
        if(Target == null || PerformanceDuration == 0)
        {
            ChangePanel(episode);
            RadioStation.StoryModeTouchLock(false);
            yield break;
        }

        float startTime = Time.unscaledTime;

        float posXRatio = 1;
        float posYRatio = 1;
        float rotRatio = 1;

        float originX = 0;
        float originY = 0;

        float X_dist = 0;
        float Y_dist = 0;

        Vector3 originRot = Vector3.zero;
        Vector3 Rot_Value = Vector3.zero;

        lastSelectObject = selectObject;

        //=== 리스트 아이템을 복제하여 타겟을 향한 연출을 발생시킨다 ===//
        copyObject = Instantiate(selectObject,Target.transform.parent) as GameObject;

        //=== 회전에 관한 값 초기화
        originRot = copyObject.transform.localEulerAngles;
        
        //=== 이동에 관한 값 초기화
        originX = copyObject.transform.localPosition.x;
        originY = copyObject.transform.localPosition.y;

        // The copy sits under Target's parent, so both local positions share one space and these
        // deltas are the full travel.
        X_dist = Target.transform.localPosition.x - originX;
        Y_dist = Target.transform.localPosition.y - originY;

        Rot_Value = Target.transform.localEulerAngles - originRot;

        //== 원래 오브젝트는 숨겨노치
        selectObject.SetActive(false);

        while (true)
        {
            // Uses unscaled time, so a zero timeScale does not stall the flight. For example, 0.5
            // s into a 1 s duration evaluates the curves at 0.5.
            float time = (Time.unscaledTime - startTime) / PerformanceDuration;

            posXRatio = X_Pos_Curve.Evaluate(time);
            posYRatio = Y_Pos_Curve.Evaluate(time);
            rotRatio = RotateCurve.Evaluate(time);

            // Each curve scales its own axis of travel, so a value of 1 puts that axis on Target;
            // z is forced to 0.
            copyObject.transform.localPosition = new Vector3(originX + X_dist * posXRatio, originY + Y_dist * posYRatio, 0);
            copyObject.transform.localEulerAngles = originRot + Rot_Value * rotRatio;

            // The check comes after the pose is applied, so the last frame uses a time of 1 or
            // more.
            if (Time.unscaledTime - startTime >= PerformanceDuration)
                break;
            yield return null;
        }
        ChangePanel(episode);

        //===복사된 오브젝트는 파괴 시키고 원래 오브젝트 다시 보여주기
        Destroy(copyObject);
        selectObject.SetActive(true);


        RadioStation.StoryModeTouchLock(false);
    }

    public override void ChangePanel(uint episode)
    {
        base.ChangePanel(episode);
    }

    public override void OnSelect(uint episode)
    {
        // List.Find returns null when no episode has this number.
        _SelectedEpisodeInfo = _EpisodeInfo.EpisodeInfoList.Find((obj) => obj.Episode == episode);
    }

    public void ShowChapterPopup()
    {
        PopupManager.Open<StoryChapterSelectPopup>(new StoryChapterPopupData(_EpisodeInfo.SelectedDifficulty, _EpisodeInfo.SelectedChapter, UpdateChapter));
    }

    void UpdateChapter(uint _chapter)
    {
        // Re-initializes with a chapter of the current difficulty; the changed chapter makes
        // UpdateUI rebuild the list.
        Initialize(Singleton<ScenarioManager>.Instance.GetChapterInfo(_data.Difficulty, _chapter));
    }
}
