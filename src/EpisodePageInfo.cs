/*
 * Holds the data for one page of the story episode pager and the set of page layouts configured
 * per difficulty and chapter. EpisodePageInfo carries a page index, the layout prefab, that page's
 * slice of episodes and the click callback. StoryEpisodeGrid calls IsContainEpisode on each page
 * to find the one to open first. EpisodePageFormInfo wraps a serialized array of layouts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EpisodePageInfo
{
    public StoryEpisodeGridCell Form;

    public List<EpisodeInfo> EpisodeList;
    public Action<uint, GameObject> OnSelect;
    public int PageIdx;

    public EpisodePageInfo(int pageIdx, StoryEpisodeGridCell form, List<EpisodeInfo> list, Action<uint, GameObject> onSelect)
    {
        PageIdx = pageIdx;
        Form = form;
        EpisodeList = list;
        OnSelect = onSelect;
    }

    /// <summary>
    /// Scans the page's episodes linearly by episode id, so an empty list gives false.
    /// </summary>
    public bool IsContainEpisode(uint episode)
    {
        for (int i = 0; i < EpisodeList.Count; i++)
        {
            if (EpisodeList[i].Episode == episode)
            {
                return true;
            }
        }

        return false;
    }
}

[Serializable]
public class EpisodePageFormInfo
{
    public uint Difficulty;
    public uint Chapter;

    [SerializeField]
    StoryEpisodeGridCell[] PageForms;

    public int GetPageCount { get { return PageForms.Length; } }

    /// <summary>
    /// Returns 0 when the array is missing or the index is at or past its end, so callers can probe
    /// pages beyond the configured count.
    /// </summary>
    public int GetCellCount(int pageIndex)
    {
        if (PageForms == null || PageForms.Length <= pageIndex)
        {
            return 0;
        }
        else
            return PageForms[pageIndex].CountCell;
    }

    public StoryEpisodeGridCell GetForm(int pageIndex)
    {
        return PageForms[pageIndex];
    }
}
