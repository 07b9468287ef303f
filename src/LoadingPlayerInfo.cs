/*
 * Collects each side's player cells for the loading screen. An add is ignored when that side's
 * list already holds a cell with the same playerID, so the first cell for a player wins and
 * arrival order is kept.
 */
using System.Collections.Generic;

public class LoadingPlayerInfo
{
    public List<LoadingPlayerCellData> teamCells = new List<LoadingPlayerCellData>();
    public List<LoadingPlayerCellData> opponentCells = new List<LoadingPlayerCellData>();

    public void AddTeamMember(LoadingPlayerCellData cell)
    {
        if (teamCells.Find(x=>x.playerID==cell.playerID)==null)
            teamCells.Add(cell);
    }

    public void AddOpponentMember(LoadingPlayerCellData cell)
    {
        if (opponentCells.Find(x => x.playerID == cell.playerID) == null)
            opponentCells.Add(cell);
    }

}
