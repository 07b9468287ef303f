/*
 * Season-end panel. Init hides the labels and reward area; ShowLeagueEnd fills them from the
 * history and rewards, then reveals the reward cells one at a time.
 */
using System.Collections;
using static DefsLeague;
using MasterData;
using UnityEngine;

public class LeagueEnd : MonoBehaviour
{
	public UILabel labelSeason;
	public UILabel labelFame;
    public UILabel labelLeagueRank;
	public GameObject rewardRoot;
	public GridBase rewardGrid;
	public float timeForRewardGap;

	private void _ObjectsEnable(bool value)
	{
		labelSeason.gameObject.SetActive(value);
		labelFame.gameObject.SetActive(value);
        labelLeagueRank.gameObject.SetActive(value);
        rewardRoot.SetActive(value);
	}

	public void Init()
	{
		_ObjectsEnable(false);
	}

	public void ShowLeagueEnd(WASObject_LeagueHistory history, BaseReward[] reward)
	{
		_ObjectsEnable(true);
		labelSeason.text = Localization.Format("Label_SeasonEnd", history.season);
		labelFame.text = history.user_fame.ToString("N0");
        labelLeagueRank.text = string.Format("{0} {1}", Localization.Get("LABEL_RANK"), history.rank);
        // A rank of 0 hides the rank label even though its text was set.
        labelLeagueRank.gameObject.SetActive(history.rank != 0);

		rewardGrid.ClearChilds();
		rewardGrid.AddCells(reward);
		// Cells start hidden so the coroutine can reveal them in order.
		for (int i = 0; i < rewardGrid.cellList.Count; ++i)
		{
			rewardGrid.cellList[i].gameObject.SetActive(false);
		}
		StartCoroutine(_ShowReward());
	}

	/// <summary>
	/// Waits timeForRewardGap before each cell, so with a gap of 0.5 and three rewards the last
	/// appears after 1.5 seconds.
	/// </summary>
	private IEnumerator _ShowReward()
	{
		for (int i = 0; i < rewardGrid.cellList.Count; ++i)
		{
			yield return new WaitForSeconds(timeForRewardGap);
			rewardGrid.cellList[i].gameObject.SetActive(true);
		}
	}
}
