/*
 * Builds one entry per classified league grade the first time it is enabled, then re-fills the
 * grid from that cached list on every enable.
 */
using UnityEngine;
using System.Collections.Generic;
using static DefsLeague;
using MasterData;

public class LeagueInfoGrid : GridBase
{
	private List<LeagueInfoGridCellData> _tempList;
	void OnEnable()
	{
		if (_tempList == null)
		{
			_tempList = new List<LeagueInfoGridCellData>();

			var minPoint = 0U;
			foreach (var leagueInfoClassified in MasterTableClassified.Instance.master_league_classified)
			{
				var maxPoint = minPoint;
				var icon = string.Empty;
				var list = leagueInfoClassified.Value;
				for (int i = 0; i < list.Count; ++i)
				{
					// Example: thresholds 100 and 200 in the first grade give an entry built from
					// 0 and 199, and the next grade starts from 200. The icon is the one on the
					// grade's last row.
					if (minPoint < list[i].PromoteFame)
					{
						minPoint = list[i].PromoteFame;
					}
					icon = list[i].Icon;
				}
				
				_tempList.Add(new LeagueInfoGridCellData(leagueInfoClassified.Key, (uint)maxPoint, minPoint -1, icon));
			}
		}
		
		ClearChilds();
		AddCells(_tempList);
		ResetPosition();
	}
}
