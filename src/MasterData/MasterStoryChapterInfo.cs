/*
 * Holds one story chapter row and exposes its numeric status as an enum.
 */
using System;

namespace MasterData {
[Serializable]
public class MasterStoryChapterInfo
{
    public uint     ID;
    public uint     Difficulty;
    public uint     Chapter;
    public uint     LevelRequired;
    public uint     GroupID;
    public string   Name;
    public string   CoverPrefab;
    public uint     Status;

    /// <summary>
    /// 챕터의 상태를 enum으로 가져옴
    /// </summary>
    public DefsScenario.ChapterStatus ChapterStatusType
    {
        // Plain cast with no range check; a number outside the enum's members passes through
        // unchanged.
        get { return (DefsScenario.ChapterStatus)Status; }
    }
}
}
