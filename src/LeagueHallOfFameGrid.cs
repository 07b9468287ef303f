/*
 * Shows one season's hall of fame: a season label and a list of ranking cells, rebuilt on each
 * update. Ranks 1 to 3 use the top-cell prefab and the rest use the normal prefab. Cells are
 * tracked in _cellList so that the next update destroys them before adding new ones.
 */
using UnityEngine;
using MasterData;
using System.Collections.Generic;

public class LeagueHallOfFameGrid : MonoBehaviour
{
    public UILabel labelSeasonName;

    public GameObject objectNoRank;

    public LeagueHallOfFameGridCell prefabCell = null;
    public LeagueHallOfFameGridCell prefabTopCell = null;

    private UITable _table;
	private List<LeagueHallOfFameGridCell> _cellList = new List<LeagueHallOfFameGridCell>();

    private void Start()
    {
        // _table is only set here, so an update that arrives before Start reaches _AddCells with a
        // null table.
        _table = gameObject.GetComponent<UITable>();
    }

    public void UpdateHallOfFame(WASObjectLeagueHallOfFame hallOfFame)
    {
        //1번째 줄 :xx 시즌
        //2번째 줄 : 리스트 

        labelSeasonName.gameObject.SetActive(true);
        // A null or empty ranking shows the no-rank object.
        objectNoRank.SetActive(hallOfFame.season_top_ranking == null || hallOfFame.season_top_ranking.Length == 0);

		// Season 0 shows the Label_CBT text instead of a season number.
		labelSeasonName.text = (hallOfFame.season == 0) ? Localization.Get("Label_CBT") :Localization.Format("Code_Season", hallOfFame.season);

		_ClearChilds();

		_AddCells(hallOfFame.season_top_ranking);
    }
	private void _ClearChilds()
	{
		if (_cellList.Count == 0)
			return;

		for (int i = 0; i < _cellList.Count; ++i)
		{
			// DestroyImmediate removes the old cells at once, before the new ones are added and
			// laid out.
			DestroyImmediate(_cellList[i].gameObject);
		}
		_cellList.Clear();
	}

	private void _AddCells(WASObjectSeasonTopRanking[] ranks)
	{
		LeagueHallOfFameGridCell cell = null;
		// A null ranking array adds no cells but still repositions the table.
		for (int i = 0; ranks != null && i < ranks.Length; ++i)
		{
			if(ranks[i].user_rank <=3 )
				cell = Instantiate<LeagueHallOfFameGridCell>(prefabTopCell);
			else
				cell = Instantiate<LeagueHallOfFameGridCell>(prefabCell);

			if (null == cell)
			{
				MafiaDebug.Debug.LogError("Error - LeagueHallOfFameGrid instantiate prefab failed");
			}
            PluginUtil.AttachGameObject(cell.transform, transform);
			cell.UpdateCell(ranks[i]);
			_cellList.Add(cell);
		}

		_table.Reposition();
	}

    public void UpdateNoRank()
    {
        labelSeasonName.gameObject.SetActive(false);
        objectNoRank.SetActive(true);
    }
}
