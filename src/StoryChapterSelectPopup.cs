/*
 * Chapter picker popup. StoryChapterPopupData carries the difficulty, the starting chapter and a
 * callback. The popup fills a StoryChapterGird, lets the user move the selection between unlocked
 * chapters, and reports a chapter through OnSelect once closing finishes. Close restores the
 * starting chapter before closing, while OnSelectChapter closes and keeps the pick.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static DefsScenario;
using Singleton;
using MasterData;

public class StoryChapterPopupData
{
    public delegate void ChangeChapterDelegate(uint _chapter);
    public ChangeChapterDelegate OnSelect;

    public uint Difficulty;
    public uint Chapter;

    public StoryChapterPopupData(uint _difficulty, uint _chapter, ChangeChapterDelegate _selectAction)
    {
        Difficulty = _difficulty;
        Chapter = _chapter;
        OnSelect = _selectAction;
    }
}

public class StoryChapterSelectPopup : PopupBase
{
    [SerializeField]
    StoryChapterGird _grid;

    [SerializeField]
    UILabel ChapterName;
    [SerializeField]
    UILabel ChapterCount;

    StoryChapterPopupData Data;
    uint SelectedChapterIndex;

    public override void OnOpenEnter(object data, Action callback)
    {
        base.OnOpenEnter(data, callback);

        // The cast throws unless the popup is opened with a StoryChapterPopupData.
        Data = (StoryChapterPopupData)data;
        SelectedChapterIndex = Data.Chapter;

        UpdateUI();
    }

    public void UpdateUI()
    {
        List<MasterStoryChapterInfo> chapterList = Singleton<ScenarioManager>.Instance.GetChapterList(Data.Difficulty);

        MasterStoryChapterInfo findChapterInfo = chapterList.Find(obj => obj.Chapter == Data.Chapter);

        // The grid is filled before the null check, so the cells still appear when no matching
        // chapter leaves the header labels unchanged.
        _grid.SetChapterList(Data.Difficulty, Data.Chapter);

        if (findChapterInfo == null)
            return;

        ChapterCount.text = Localization.Format("Code_Chapter", findChapterInfo.Chapter);
        ChapterName.text = Localization.Get(findChapterInfo.Name);
    }

    /// <summary>
    /// A locked chapter only shows a warning and keeps the previous selection; for a level lock,
    /// the required level is looked up to build the message.
    /// </summary>
    public void OnSelect(uint chapter, ChapterLockType lockType)
    {
        if (lockType == ChapterLockType.CLEAR_STEP_LOCK)
        {
            SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Info_Msg_Locked_By_Step"), SimpleInfoPopupData.SimpleInfoType.Warning);
            return;
        }

        if (lockType == ChapterLockType.LEVEL_LOCK)
        {
            MasterStoryChapterInfo chapterInfo = Singleton<ScenarioManager>.Instance.GetChapterInfo(Data.Difficulty, chapter);
            SimpleInfoPopup.ShowSimpleInfo(Localization.Format("Info_Msg_Locked_By_Level", chapterInfo.LevelRequired.ToString()), SimpleInfoPopupData.SimpleInfoType.Warning);
            return;
        }

        SelectedChapterIndex = chapter;
        _grid.UpdateUI(SelectedChapterIndex);
    }

    public override void Close()
    {
        SelectedChapterIndex = Data.Chapter;
        base.Close();
    }

    public void OnSelectChapter()
    {
        base.Close();
    }

    /// <summary>
    /// Runs after either close path, so the callback receives the starting chapter after Close and
    /// the picked one after OnSelectChapter.
    /// </summary>
    public override void OnCloseEnd()
    {
        Data.OnSelect(SelectedChapterIndex);
    }
}
