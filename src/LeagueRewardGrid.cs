/*
 * Builds a fixed vertical list of seven league reward cells once. On each enable it scrolls the
 * list toward the local player's league grade.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LeagueRewardGrid : MonoBehaviour
{
    public UIScrollView uiScroll;
    public LeagueRewardGridCell rewardCell;
    public Transform pivotRewardCell;
    public int heightSpace;

    private int totalHeight;
    private List<LeagueRewardGridCell> _cellList = new List<LeagueRewardGridCell>();

    void Awake()
    {
        rewardCell.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        if (_cellList.Count == 0)
        {
            // One cell per index, for grades 7 down to 1.
            int maxCount = 7;
            for (int i = 0; i < maxCount; i++)
            {
                _cellList.Add(PluginUtil.Instantiate<LeagueRewardGridCell>(rewardCell, pivotRewardCell));
            }

            totalHeight = 0;
            for (int i = 0; i < _cellList.Count; i++)
            {
                _cellList[i].gameObject.SetActive(true);
                // Cells stack downward: with cell heights of 200 and heightSpace 10, they sit at y
                // 0, -210 and -420.
                _cellList[i].transform.localPosition = new Vector3(0, -totalHeight, 0);
                _cellList[i].UpdateLeague((DefsLeague.LeagueGrade)(7 - i));

                totalHeight += _cellList[i].GetGridWidgetHeight() + heightSpace;
            }
        }

        StartCoroutine(_CalcScrollPosition());
    }

    private IEnumerator _CalcScrollPosition()
    {
        // Waits one frame after enable before measuring cells and moving the scroll view.
        yield return null;

        Vector3 movement = Vector3.zero;
        for (int i = 0; i < _cellList.Count; i++)
        {
            DefsLeague.LeagueGrade leagueGrade = (DefsLeague.LeagueGrade)(7 - i);
            if (leagueGrade == Singleton.Singleton<LocalUserData>.Instance.league.MasterLeague.Grade)
            {
                break;
            }

            // Sums the heights of the cells above the player's grade. A grade-5 player adds the
            // cells for 7 and 6 and then stops; a grade with no match adds all seven.
            movement.y += _cellList[i].GetGridWidgetHeight() + heightSpace;
        }

        uiScroll.transform.localPosition = Vector3.zero;
        uiScroll.panel.clipOffset = Vector2.zero;
        uiScroll.MoveRelative(movement);
        uiScroll.RestrictWithinBounds(true);
    }
}
