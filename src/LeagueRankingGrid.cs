/*
 * Ranking grid that reserves 200 cells on Awake and fills them from a list in a coroutine, with a
 * pinned row for the player's own rank.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MasterData;
using Singleton;

public class LeagueRankingGrid : GridBase
{
	public LeagueRankingUI objectMyRank;
	


	private const int cellCountPerPage = 6;

	public virtual void Awake()
	{
		base.Awake();
		Reserve(200);
	}

	public IEnumerator AddRankingData(List<WASObjectLeague> leagueInfos)
	{
		OnMyRankDisappear();
		for (int i = 0; i < leagueInfos.Count; ++i)
		{
			if (leagueInfos[i].account_idx == Singleton<LocalUserData>.Instance.account_idx)
			{
				objectMyRank.SetRankingInfo(leagueInfos[i]);
                // The pinned row shows only for the player's entry at index 7 or later, past the
                // six cells of one page.
                objectMyRank.gameObject.SetActive(leagueInfos[i] != null && i > cellCountPerPage);
            }
		}
		yield return StartCoroutine(UpdateCellsCoroutine(leagueInfos));
	}

    void OnMyRankAppear()
    {
        objectMyRank.gameObject.SetActive(true);
    }

    void OnMyRankDisappear()
    {
        objectMyRank.gameObject.SetActive(false);
    }
}
