/*
 * Victory step of the PvP result screen. UpdateUI only stores the battle data. UpdateReward,
 * ShowPerformanceIcon and ShowStartCount then read that data, so they need UpdateUI to have run
 * first. UpdateReward sets the stars counted toward the league star box, and splits the rewards
 * into a PvP box and the other rewards. The box is shown in its own slot and the others are shown
 * in gridReward. Clicks are forwarded to the PlayMaker FSM as named events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Singleton;
using UnityEngine;

public class PVPVictoryUI : ResultElementBaseUI
{
	public GridBase				performanceIconGrid;
	public GridBase				gridReward;
	public PrefabRewardCard		pvpBoxRewardPrefab;
	public GameObject			objectPvpBoxNoSlot;
	public Transform objectRewardRoot;
	private MasterData.WasObject_LeaguePvPBox pvpRewardBox;
	private MafiaPacket.BattleType _type;
	private GameResultPopupData _curData;
	private MasterData.BattleResult _result;
	private bool	_initialized;

	public void Awake()
	{
		_initialized = false;
	}

	public override void UpdateUI (GameResultPopupData data, MafiaPacket.BattleType type)
	{
		_curData = data;
		_result = _curData.battleResult;
		_type = type;

		// Only ShowPerformanceIcon checks this flag.
		_initialized = true;
	}

	public void UpdateReward()
	{
		if (_curData == null || _result == null)
			return;

		// 별 계산
		if (Singleton<LocalUserData>.Instance.AlreadyFullStar)
			Singleton<LocalUserData>.Instance.league_star_box.last_get_star = 0;
		else if ((Singleton<GlobalValue>.Instance.last_star_count + _curData.battleResult.star_count) > Singleton<GlobalValue>.Instance.league_star_box_open_star_count)
			Singleton<LocalUserData>.Instance.league_star_box.last_get_star = Singleton<GlobalValue>.Instance.league_star_box_open_star_count - Singleton<GlobalValue>.Instance.last_star_count;
		else
			Singleton<LocalUserData>.Instance.league_star_box.last_get_star = _result.star_count;


		// BOX 1개존재 , 보상 0 ~ n개
		var pvpBox		    = _result.rewards.Where(x => x.type1 == 21u).ToArray();
		var otherRewards	= _result.rewards.Where(x => x.type1 != 21u).ToArray();
        
		if (pvpBox == null || pvpBox.Length == 0)
		{
			if (objectPvpBoxNoSlot != null)
			{
				objectPvpBoxNoSlot.SetActive(true);

				// Family and friendly battles don't show the "no box" slot.
				if(_type == MafiaPacket.BattleType.PVP_FamilyBattle || _type == MafiaPacket.BattleType.PVP_Friendlybattle)
					objectPvpBoxNoSlot.SetActive(false);
			}

			if (pvpBoxRewardPrefab != null)
				pvpBoxRewardPrefab.gameObject.SetActive(false);
		}
		else
		{
			// PVP 박스가 존재함
			if (objectPvpBoxNoSlot != null)
				objectPvpBoxNoSlot.SetActive(false);

			if (pvpBoxRewardPrefab != null)
			{
				pvpBoxRewardPrefab.gameObject.SetActive(true);
				pvpBoxRewardPrefab.Instance.SetReward(pvpBox[0]);
			}

			// Set only when this result contains a box.
			Singleton<LocalUserData>.Instance.has_new_pvp_box = true;
		}

		// display reward
		var rewardCellList = new List<PvPVictoryRewardCellData>();

		if (otherRewards == null || otherRewards.Length == 0)
		{
			// With no other rewards, one empty placeholder cell is shown, except in family and
			// friendly battles, where the grid stays empty.
			if (_type != MafiaPacket.BattleType.PVP_FamilyBattle && _type != MafiaPacket.BattleType.PVP_Friendlybattle)
				rewardCellList.Add(new PvPVictoryRewardCellData());

			if (null != objectRewardRoot)
				objectRewardRoot.localPosition = Vector3.zero;
		}
		else
		{
			// 새로운 보상 SLUD
			SLUD.SaveNewRewardData(otherRewards);
			// A reward is flagged as hot time when its type1 appears in the result's hot_event_pvp
			// list.
			rewardCellList.AddRange(otherRewards.Select(x => new PvPVictoryRewardCellData(x.type1, x.type2, x.amount, _result.hot_event_pvp != null && _result.hot_event_pvp.Contains(x.type1))));

			if (null != objectRewardRoot)
				objectRewardRoot.localPosition = new Vector3(-107, 0, 0);
		}

		if (null != gridReward)
		{
			// The grid is cleared first, so calling UpdateReward again replaces the cells instead
			// of adding to them.
			gridReward.ClearChilds();
			gridReward.AddCells(rewardCellList);
		}
	}

	public void OnBattleDetail()
	{
		if(_curData.battleHistories != null)
			PopupManager.Open<BattleHistoryPopup>(new BattleHistoryPopupData(_type, _curData.battleResult.IsWin, _curData.battleHistories));
	}

	public override void OnClickNextStep ()
	{
		base.OnClickNextStep();
	}

	public void ShowPerformanceIcon()
	{
		if(_initialized && _result != null)
		{
			var iconCellList = new List<PerformanceIconCellData>();
			for (int i = 0, iMax = _result.performance_ids.Length; i < iMax; ++i)
			{
				var performanceIconMaster = MasterTable.Instance.GetMasterPerformanceIcon(_result.performance_ids[i]);
				if (performanceIconMaster != null)
					iconCellList.Add(new PerformanceIconCellData(performanceIconMaster, i * 0.1f));
			}

			performanceIconGrid.ClearChilds();
			performanceIconGrid.AddCells(iconCellList);
			performanceIconGrid.ResetPosition();
		}
	}

	/// <summary>
	/// Calls showStar with the star count only when UpdateUI has supplied data.
	/// </summary>
	public void ShowStartCount(Action<int> showStar)
	{
		if (_curData != null && _result != null)
			showStar((int)_result.star_count);
	}

	public void OnClickLeft()
	{
		fsm.SendEvent("Click Left");
	}

	public void OnClickRight()
	{
		fsm.SendEvent("Click Right");
	}

}
