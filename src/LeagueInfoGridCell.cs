/*
 * Grid cell for one league grade. It sets the icon and localized name, then fills a sub-grid with
 * that grade's leagues in descending ID order, each tagged with its position. hasLock ends true
 * when any of those leagues passes CheckLeagueUnlock, which shows objectUnLock and hides
 * objectLock.
 */
using UnityEngine;
using static DefsLeague;
using MasterData;
using System.Collections.Generic;
using Singleton;

public class LeagueInfoGridCell : GridCellBase
{
	public UISprite spriteIcon;
	public UILabel labelLeagueName;
    public GameObject objectLock;
    public GameObject objectUnLock;
	public GridBase subLeagueGrid;

	private LeagueInfoGridCellData _leagueGridCellData;

	protected override void UpdateCellData(object data)
	{
		_leagueGridCellData = data as LeagueInfoGridCellData;
		spriteIcon.spriteName = _leagueGridCellData.Icon;
		// The key is built from the enum name, for example Label_GodFatherLeague for the GodFather
		// grade.
		labelLeagueName.text = Localization.Get(string.Format("Label_{0}League", _leagueGridCellData.leagueGrade.ToString()));

        bool hasLock = false;
		var subLeagueList = MasterTableClassified.Instance.master_league_classified[_leagueGridCellData.leagueGrade];
        var cellDataList = new List<LeagueInfoSubLeagueCellData>();

        // Descending ID order puts the highest league at index 0; each sub cell uses its index to
        // pick its marker.
        subLeagueList.Sort((x, y) => y.ID.CompareTo(x.ID));
        for (int i = 0; i < subLeagueList.Count; ++i)
		{
            cellDataList.Add(new LeagueInfoSubLeagueCellData(i, subLeagueList[i]));

            if (i < subLeagueList.Count && 
                Singleton<LocalUserData>.Instance.CheckLeagueUnlock(subLeagueList[i].ID))
            {
                hasLock = true;
            }
		}

        subLeagueGrid.ClearChilds();
        subLeagueGrid.AddCells(cellDataList);

        objectLock.SetActive(!hasLock);
        objectUnLock.SetActive(hasLock);
	}
}

public class LeagueInfoGridCellData
{
	public LeagueGrade leagueGrade;
	public uint minPoint;
	public uint maxPoint;
    public string Icon;
	

	public LeagueInfoGridCellData(LeagueGrade grade, uint minP, uint maxP, string icon)
	{
		leagueGrade = grade;
		minPoint = minP;
		maxPoint = maxP;
        Icon = icon;
	}
}
