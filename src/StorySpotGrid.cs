/*
 * Lays out one episode's story spots as grid cells and tracks the selected spot by its offset from
 * the episode's first spot number. When a spot list is set, it decides whether a spot action
 * should play, using the action location, the selected spot and a saved record keyed by difficulty
 * and chapter. If one should play, it finds the cells for the action spot and the spot after it
 * and hands them to RadioStation.
 */
using MasterData;
using Singleton;

public class StorySpotGrid : GridBase {
	uint _SelectedSpotIdx;
    bool _IsActionWait;

	public uint StartSpotID { get; private set;  }
	public int SpotCount { get; private set; }

    public bool IsActionWait
    {
        get
        {
            return _IsActionWait;
        }
    }

    public void SetSpotList(EpisodeInfo _episodeInfo, uint _selectedSpot) {
		StartSpotID = _episodeInfo.SpotList [0].Spot;
		// Offsets assume consecutive spot numbers starting at the first spot. Example: spots 21 to
		// 30 with 25 selected give offset 4, which is also the cell index.
		_SelectedSpotIdx = _selectedSpot - StartSpotID;

		SpotCount = _episodeInfo.SpotList.Count;

        // Runs after the offset is set, because CheckAction reads it.
        _IsActionWait = CheckAction(_episodeInfo);

        ClearChilds();
		AddCells(_episodeInfo.SpotList);
		ResetPosition();

        if (IsActionWait)
        {
            PlayAction(_episodeInfo);
        }
    }

	public void SelectedSpot(MasterStorySpotInfo selectedSpot) {
		StorySpotGridCell currenSpot = cellList[(int)_SelectedSpotIdx] as StorySpotGridCell;
		currenSpot.ReleaseSelect();

		_SelectedSpotIdx = selectedSpot.Spot - StartSpotID;

		StorySpotGridCell selectSpot = cellList[(int)_SelectedSpotIdx] as StorySpotGridCell;
		selectSpot.OnClick ();
	}

    bool CheckAction(EpisodeInfo _EpisodeInfo)
    {
        uint ActionLocation = Singleton<ScenarioManager>.Instance.GetStoryActionLocation(_EpisodeInfo.Difficulty, _EpisodeInfo.Chapter);

        MafiaDebug.Debug.LogWarning(string.Format("CheckAction _SelectedSpotIdx : {0}, ActionSpot : {1}", _SelectedSpotIdx, ActionLocation));

        // Offset 0 is the first spot, and no action plays there.
        if (_SelectedSpotIdx == 0)
        {
            return false;
        }

        // The default of -1 when the key is absent means any action location counts as not yet
        // recorded.
        int savedSpot = MafiaPlayerPrefs.GetInt(string.Format("StoryModeActionRecord_{0}_{1}", _EpisodeInfo.Difficulty, _EpisodeInfo.Chapter), -1);
        
        if (savedSpot >= ActionLocation)
        {
            return false;
        }

        MafiaDebug.Debug.LogWarning(string.Format("CheckAction result : {0}", (ActionLocation <= _SelectedSpotIdx + StartSpotID - 1)));

        // True when the action location is at or before the spot just before the selected one.
        // Example: first spot 21 and selected spot 25 (offset 4) give 24, so location 24 plays.
        return ActionLocation <= _SelectedSpotIdx + StartSpotID - 1;
    }

    void PlayAction(EpisodeInfo _EpisodeInfo)
    {
        UnityEngine.GameObject ClearSpotObject = null;
        UnityEngine.GameObject NextSpotObject = null;

        uint ActionLocation = Singleton<ScenarioManager>.Instance.GetStoryActionLocation(_EpisodeInfo.Difficulty, _EpisodeInfo.Chapter);

        MafiaDebug.Debug.LogWarning(string.Format("PlayAction ActionSpot : {0}", ActionLocation));

        // Either object stays null when no cell has that spot number.
        for (int i = 0; i < cellList.Count; i++)
        {
            if ((cellList[i] as StorySpotGridCell).Spot == ActionLocation)
            {
                ClearSpotObject = cellList[i].gameObject;
            }
            else if ((cellList[i] as StorySpotGridCell).Spot == ActionLocation + 1)
            {
                NextSpotObject = cellList[i].gameObject;
            }
        }

        RadioStation.StartStoryAction(ClearSpotObject, NextSpotObject);
    }
}
