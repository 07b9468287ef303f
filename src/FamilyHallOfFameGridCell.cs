/*
 * Hall-of-fame row that adds nothing beyond the base cell's label filling.
 */
using UnityEngine;
using MasterData;

public class FamilyHallOfFameGridCell : LeagueHallOfFameGridCell
{
	public override void UpdateCell(WASObjectSeasonTopRanking wasRanking)
	{
		base.UpdateCell(wasRanking);
	}
}
