using UnityEngine;


/// <summary>
/// Rebuilds the team and opponent grids from a LoadingPlayerInfo, clearing both grids before adding
/// cells and resetting their positions afterwards.
/// </summary>
public class LoadingPlayerUI : MonoBehaviour
{
    public GridBase teamGrid;
    public GridBase oppponentGrid;
    public void UpdateUI(LoadingPlayerInfo data)
    {
        teamGrid.ClearChilds();
        oppponentGrid.ClearChilds();

        teamGrid.AddCells(data.teamCells);
        oppponentGrid.AddCells(data.opponentCells);

        teamGrid.ResetPosition();
        oppponentGrid.ResetPosition();
    }
}
