/*
 * One league grade block in the reward list. It loads that grade's season rewards, in reversed
 * order, into a child grid, labels the block from the first reward's league, and reports the child
 * grid's height for stacking.
 */
using UnityEngine;
using System.Linq;

public class LeagueRewardGridCell : MonoBehaviour
{
    public GridBase rewardLevelGrid;
    public UISprite spriteLeagueFlag;
    public UILabel labelLeagueGrade;

    public void UpdateLeague(DefsLeague.LeagueGrade leagueGrade)
    {
        // levelType으로 정렬하기 위해. rank기반의 리워드는 reward_level이 높을 수록 상위라는 룰이 있음.
        MasterData.MasterLeagueSeasonReward[] rewardInfos = MasterTable.Instance.GetMasterLeagueSeasonRewards(leagueGrade).Reverse().ToArray();

        rewardLevelGrid.ClearChilds();
        rewardLevelGrid.AddCells(rewardInfos);

        // Reads the first entry, so the master table must return at least one reward for the
        // grade.
        MasterData.MasterLeagueInfo masterLeagueInfo = MasterTable.Instance.GetMasterLeagueInfo(rewardInfos[0].LeagueID);
        if (masterLeagueInfo == null)
        {
            spriteLeagueFlag.spriteName = string.Empty;
            labelLeagueGrade.text = "Invalid League";
        }
        else
        {
            spriteLeagueFlag.spriteName = masterLeagueInfo.Icon;
            labelLeagueGrade.text = masterLeagueInfo.LocalLeagueGradeName;
        }
    }

    public int GetGridWidgetHeight()
    {
        GridWidget gridWidget = rewardLevelGrid.GetComponent<GridWidget>();

        if (gridWidget == null)
        {
            MafiaDebug.Debug.LogErrorFormat("GridWidget is null : {0}", gameObject.name);
            // Returning 0 lets the callers' stacking arithmetic continue, with this block adding
            // no height.
            return 0;
        }

        return gridWidget.height;
    }
}
