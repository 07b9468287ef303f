/*
 * On the first refresh it builds seven grade reward cells, for grades 7 down to 1, and it re-lays
 * out the table on every enable.
 */
using UnityEngine;
using System.Collections.Generic;

public class LeagueSeasonRewardTableUI : MonoBehaviour
{
    public LeagueGradeRewardCell rewardCell;
    public Transform pivotRewardCell;
    public UITable table;

    private List<LeagueGradeRewardCell> _cellList = new List<LeagueGradeRewardCell>();


    void OnEnable()
    {
        RefreshUI();
    }

    public void RefreshUI()
    {
        if (_cellList.Count == 0)
        {
            int maxCount = 7;
            for (int i = 0; i < maxCount; i++)
            {
                _cellList.Add(PluginUtil.Instantiate<LeagueGradeRewardCell>(rewardCell, pivotRewardCell));
                _cellList[i].UpdateLeague((DefsLeague.LeagueGrade)(7 - i));
            }
        }

        table.Reposition();
    }

    [ContextMenu("Reposition")]
    public void Reposition()
    {
        for (int i = 0; i < _cellList.Count; i++)
        {
            _cellList[i].Reposition();
        }

        table.Reposition();
    }
}
