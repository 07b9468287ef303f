/*
 * Grid of chapter cells for one difficulty that remembers the selected chapter; each cell reads
 * selectedChapter back through its grid to draw its outline.
 */
using System.Collections.Generic;
using MasterData;
using static DefsScenario;
using Singleton;

public class StoryChapterGird : GridBase
{
    public uint selectedChapter;

    public void SetChapterList(uint _difficulty, uint _chapter)
    {
        List<MasterStoryChapterInfo> _chapterList = Singleton<ScenarioManager>.Instance.GetChapterList(_difficulty);
        selectedChapter = _chapter;

        ClearChilds();
        // Only chapters whose status is AVAILABLE_CHAPTER become cells.
        AddCells(_chapterList.FindAll(o => o.ChapterStatusType == ChapterStatus.AVAILABLE_CHAPTER));
    }

    public void UpdateUI(uint _chapter)
    {
        selectedChapter = _chapter;
        for (int i = 0; i < cellList.Count; i++)
        {
            cellList[i].UpdateUI();
        }
    }
}
