/*
 * Horizontal pager of story episodes. SetEpisodeList splits the episode list into EpisodePageInfo
 * pages, adds one page cell per page, picks the page to open, and plays that page's intro. The
 * opening page is the one holding the saved spot when the chapter is the last saved one, and the
 * last page for a chapter already passed. Otherwise it is the page holding the recently played
 * spot. NextPage and PrevPage keep ShowingPageNum within 0..MaxPageNum, spring the scroll view to
 * that page and toggle the arrows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MasterData;
using static DefsScenario;
using Singleton;

public class StoryEpisodeGrid : GridBase
{
    [SerializeField]
    Animation[] _PageSpotAnimations;

    [SerializeField]
    GameObject LeftArrow;
    [SerializeField]
    GameObject RightArrow;

    [SerializeField]
    public StoryEpisodeGridCell _ListForm;

    SpringPanel _SpringPanel;
    List<EpisodePageInfo> _EpisodeInfoList;

    int ShowingPageNum;

    public GameObject PageCountUI;
    public GameObject LeftPageButton;
    public GameObject RightPageButton;

    /// <summary>
    /// Index of the last page, which is -1 when there are no pages.
    /// </summary>
    public int MaxPageNum { get { return _EpisodeInfoList.Count - 1; } }

    public void SetEpisodeList(EpisodeList episodeList, Action<uint, GameObject> OnSelect)
    {
        ClearChilds();
        // Each page cell is as wide as the panel's view, so one page fills the view.
        grid.cellWidth = Panel.GetViewSize().x;

        _InitEpisodeList(episodeList, OnSelect);
        AddCells(_EpisodeInfoList);

        // Must follow AddCells, because PlayPerformance indexes cellList by ShowingPageNum.
        _InitEpisodePage(episodeList.SelectedDifficulty, episodeList.SelectedChapter);

        PlayPerformance();
    }

    public void PlayPerformance()
    {
        UpdateArrowUI();
        (cellList[ShowingPageNum] as StoryEpisodePageGridCell).PlayPerformance();
        // Invoke calls RepositionInvoke by name about 0.1 seconds later.
        Invoke("RepositionInvoke", 0.1f);
    }

    private void RepositionInvoke()
    {
        grid.Reposition();
    }

    public void UpdateList()
    {
        for(int i = 0; i < cellList.Count; i++)
        {
            (cellList[i] as StoryEpisodePageGridCell).UpdateCells();
        }
    }

    public void OnExitEpisodePanel()
    {
        if (_SpringPanel != null)
        {
            // Disabling the stored spring stops any scroll animation still running when the panel
            // is left.
            _SpringPanel.enabled = false;
        }
    }

    private void _InitEpisodeList(EpisodeList list, Action<uint, GameObject> OnSelect)
    {
        if (_EpisodeInfoList != null)
        {
            _EpisodeInfoList.Clear();
        }
        else
        {
            _EpisodeInfoList = new List<EpisodePageInfo>();
        }

        // Cuts the list into consecutive pages; with a form whose CountCell is 4, 10 episodes give
        // pages of 4, 4 and 2.
        int start = 0;
        int remain = list.EpisodeInfoList.Count;
        int page = 0;

        while (remain > 0)
        {
            _EpisodeInfoList.Add(new EpisodePageInfo(page, _ListForm,
                                                        list.EpisodeInfoList.GetRange(start, (remain > 4) ? 4 : remain), OnSelect));

            remain -= _ListForm.CountCell;
            start += _ListForm.CountCell;
            page++;
        }
    }

    private void _InitEpisodePage(uint selectedDifficulty, uint selectedChapter)
    {

        // For the last saved chapter, opens the page holding the saved spot's episode, falling
        // back to page 0 when no page matches.
        if (selectedChapter == Singleton<ScenarioManager>.Instance.LastSaveChapter)
        {
            MasterStorySpotInfo data = Singleton<ScenarioManager>.Instance.GetMasterSpotInfo(selectedDifficulty, selectedChapter, Singleton<ScenarioManager>.Instance.LastSaveSpot);
            ShowingPageNum = 0;
            for (int i = 0; i < _EpisodeInfoList.Count; i++)
            {
                if (_EpisodeInfoList[i].IsContainEpisode(data.Episode))
                {
                    ShowingPageNum = i;
                    break;
                }
            }
        }
        else
        {
            WASObject_Story recentlyChapter;
            Singleton<ScenarioManager>.Instance.GetRecentlyPlayInfo(out recentlyChapter, selectedDifficulty);

            // A chapter earlier than the recently played one on this difficulty opens on its last
            // page.
            if (selectedChapter < recentlyChapter.story_chapter)
            {
                ShowingPageNum = _EpisodeInfoList.Count -1;
            }
            else
            {
                MasterStorySpotInfo data = Singleton<ScenarioManager>.Instance.GetMasterSpotInfo(selectedDifficulty, selectedChapter, recentlyChapter.story_spot);
                ShowingPageNum = 0;
                for (int i = 0; i < _EpisodeInfoList.Count; i++)
                {
                    if (_EpisodeInfoList[i].IsContainEpisode(data.Episode))
                    {
                        ShowingPageNum = i;
                        break;
                    }
                }
            }
        }
        scrollView.InitScrollPosition(ShowingPageNum, UIScrollView.Movement.Horizontal);


    }

    public void NextPage()
    {
        PageUpdate(true);
    }

    public void PrevPage()
    {
        PageUpdate(false);
    }

    private void PageUpdate(bool NextPage)
    {
        // Presses at either end do nothing, which keeps ShowingPageNum within 0..MaxPageNum.
        if (NextPage && ShowingPageNum >= MaxPageNum)
        {
            return;
        }
        else if (!NextPage && ShowingPageNum <= 0)
        {
            return;
        }

        int OldShowingPageNum = ShowingPageNum;
        ShowingPageNum = NextPage ? ShowingPageNum + 1 : ShowingPageNum - 1;

        // The callback is empty, so nothing runs when the spring finishes.
        PageResetPosition(delegate ()
        {

        });

        UpdateArrowUI();
    }

    private void UpdateArrowUI()
    {
        if (LeftArrow != null)
        {
            LeftArrow.SetActive(ShowingPageNum == 0 ? false : true);
        }

        if (RightArrow != null)
        {
            // With a single page both arrows hide, since 0 is also MaxPageNum.
            RightArrow.SetActive(ShowingPageNum == MaxPageNum ? false : true);
        }
    }

    private void PageResetPosition(SpringPanel.OnFinished onFinished = null)
    {
        if (scrollView != null)
        {
            float dotPos = ((float)Mathf.Max(0, ShowingPageNum) / (float)Mathf.Max(1, _EpisodeInfoList.Count));

            Vector2 uiOffset = NGUIMath.GetPivotOffset(scrollView.contentPivot);
            // The returned SpringPanel is kept so that OnExitEpisodePanel can stop it.
            _SpringPanel = scrollView.AutoScrollToTarget(ShowingPageNum, UIScrollView.Movement.Horizontal, onFinished);
        }
    }
}
