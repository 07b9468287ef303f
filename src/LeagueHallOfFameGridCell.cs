/*
 * Fills a ranking row with the rank, the nickname and the fame with grouped digits; the method is
 * virtual so subclasses can extend it.
 */
using UnityEngine;
using MasterData;

public class LeagueHallOfFameGridCell : MonoBehaviour
{
	public UILabel labelRank;
	public UILabel labelName;
	public UILabel labelFame;

	public virtual void UpdateCell(WASObjectSeasonTopRanking wasRanking)
	{
		labelRank.text = wasRanking.user_rank.ToString();
		labelName.text = wasRanking.user_nickname;
		labelFame.text = wasRanking.user_fame.ToString("N0");
	}
}
