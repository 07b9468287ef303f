/*
 * Builds one league grade's block of season rewards. It reverses the grade's reward rows, takes
 * the flag and name from the league of the first row after reversal, and adds one cell per row.
 * For the GodFather grade, single-rank rows go to RankerGrid and range rows to NormalGrid; other
 * grades put every row in NormalGrid. The background is then sized to the content and the table
 * repositioned.
 */
using MasterData;
using UnityEngine;

using System.Linq;
using System.Collections.Generic;

public class LeagueGradeRewardCell : MonoBehaviour
{
    public UISprite spriteLeagueFlag = null;
    public UILabel labelLeagueGrade = null;

    public UIGrid RankerGrid = null;
    public UIGrid NormalGrid = null;

    public LeagueSeasonRewardCell RankerCell    = null;
    public LeagueSeasonRewardCell NormalCell    = null;

    public UISprite BackSprite = null;

    public int marginHeight;

    public UITable table;

    public void UpdateLeague(DefsLeague.LeagueGrade leagueGrade)
    {
        // An empty reward list makes ranks[0] throw; after reversal, index 0 is the last row the
        // table returned.
        MasterLeagueSeasonReward[] ranks = MasterTable.Instance.GetMasterLeagueSeasonRewards(leagueGrade).Reverse().ToArray();
        List<MasterLeagueSeasonReward> tempRanks = new List<MasterLeagueSeasonReward>(ranks);
        MasterLeagueInfo league = MasterTable.Instance.GetMasterLeagueInfo(ranks[0].LeagueID);
        if (league == null)
        {
            spriteLeagueFlag.spriteName     = string.Empty;
            labelLeagueGrade.text           =  "Invalid League";
        }
        else
        {
            spriteLeagueFlag.spriteName     = league.Icon;
            labelLeagueGrade.text           = league.LocalLeagueGradeName;
        }
        
        RankerGrid.gameObject.SetActive(leagueGrade == DefsLeague.LeagueGrade.GodFather);
        if (leagueGrade == DefsLeague.LeagueGrade.GodFather)
        {   //godfather
            // A row whose RankTo equals RankFrom covers one rank, such as 1 to 1, while a row like
            // 4 to 10 goes to the normal list.
            var rankerList = tempRanks.FindAll(obj => obj.RankTo == obj.RankFrom);
            var normalList = tempRanks.FindAll(obj => obj.RankTo != obj.RankFrom);
            
            _AddCells(rankerList, true);
            _AddCells(normalList, false);
        }
        else
        {
            _AddCells(tempRanks);
        }

        Bounds bound = NGUIMath.CalculateRelativeWidgetBounds(transform);
        // The bounds are measured after the cells are added, so the background height covers them
        // plus marginHeight.
        BackSprite.height = (int)bound.size.y + marginHeight;
        
        table.Reposition();
    }

    private void _AddCells(List<MasterLeagueSeasonReward> ranks, bool isRanker = false)
    {
        LeagueSeasonRewardCell cell = null;
        // The default isRanker of false sends cells to NormalGrid using the NormalCell prefab.
        Transform p = (isRanker) ? RankerGrid.transform : NormalGrid.transform;

        for (int i = 0; i < ranks.Count; ++i)
        {
			cell = Instantiate<LeagueSeasonRewardCell>((isRanker) ? RankerCell : NormalCell);
            if (null == cell)
            {
				MafiaDebug.Debug.LogError("Error - LeagueHallOfFameGrid instantiate prefab failed");
            }

            PluginUtil.AttachGameObject(cell.transform, p);
            cell.UpdateCell(ranks[i]);
        }

        if(isRanker)    RankerGrid.Reposition();
        else            NormalGrid.Reposition();
        
        Reposition();
    }

    public void Reposition()
    {
        table.Reposition();
    }
}
