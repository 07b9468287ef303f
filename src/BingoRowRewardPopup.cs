/// <summary>
/// Shows the reward for a completed bingo row: the FSM gets a Bingo event, the five card icons come
/// from master data, and a reward card shows the amount. When the row's reward ratio is above 1,
/// the normal card shows the amount divided by the ratio and a second special card shows the full
/// amount beside an "x" ratio label; CheckSpecialReward reports the same condition. Collect simply
/// closes the popup.
/// </summary>
public class BingoRowRewardPopup : PopupBase
{
	public RewardCard rewardCardPrefab;

	public RewardCard specialRewardCardPrefab;

	public PlayMakerFSM bingoRowFSM;

	public UISprite[] bingos;

	public UnityEngine.GameObject specialRewardPivot;

	public UILabel specialRewardRatio;

	public UnityEngine.GameObject rewardPivot;

	private RewardCard _rewardCard;

	private RewardCard _specialRewardCard;

	private MasterData.WASObject_BingoRow _rowData;

	public override void OnOpenEnter(object data, System.Action callback)
	{
		// data must be a MasterData.WASObject_BingoRow; _Init reads its fields through _rowData.
		_rowData = (data as MasterData.WASObject_BingoRow);
		_Init(_rowData);
		base.OnOpenEnter(data, callback);
	}

	private void _Init(MasterData.WASObject_BingoRow row)
	{
		bingoRowFSM.SendEvent("Bingo");
		MasterData.MasterBingoCard masterBingoCard = MasterTable.Instance.GetMasterBingoCard(_rowData.bingo_card_master_id1);
		bingos[0].spriteName = masterBingoCard.GetBingoIcon();
		masterBingoCard = MasterTable.Instance.GetMasterBingoCard(_rowData.bingo_card_master_id2);
		bingos[1].spriteName = masterBingoCard.GetBingoIcon();
		masterBingoCard = MasterTable.Instance.GetMasterBingoCard(_rowData.bingo_card_master_id3);
		bingos[2].spriteName = masterBingoCard.GetBingoIcon();
		masterBingoCard = MasterTable.Instance.GetMasterBingoCard(_rowData.bingo_card_master_id4);
		bingos[3].spriteName = masterBingoCard.GetBingoIcon();
		masterBingoCard = MasterTable.Instance.GetMasterBingoCard(_rowData.bingo_card_master_id5);
		bingos[4].spriteName = masterBingoCard.GetBingoIcon();
		// Both cards are created on first use and reused on later openings.
		if (null == _rewardCard)
		{
			_rewardCard = UnityEngine.Object.Instantiate(rewardCardPrefab);
			_rewardCard.transform.parent = rewardPivot.transform;
			PluginUtil.InitLocalTransform(_rewardCard.transform);
		}
		if (1 < _rowData.bingo_reward_ratio)
		{
			// Amount 300 with ratio 3 shows 100 here and 300 on the special card labelled x3.
			_rewardCard.SetReward(_rowData.bingo_reward_type1, _rowData.bingo_reward_type2, _rowData.bingo_reward_amount / _rowData.bingo_reward_ratio);
			if (null == _specialRewardCard)
			{
				_specialRewardCard = UnityEngine.Object.Instantiate(specialRewardCardPrefab);
				_specialRewardCard.transform.parent = specialRewardPivot.transform;
				PluginUtil.InitLocalTransform(_specialRewardCard.transform);
			}
			specialRewardRatio.gameObject.SetActive(true);
			specialRewardRatio.text = $"x{_rowData.bingo_reward_ratio}";
			_specialRewardCard.SetReward(_rowData.bingo_reward_type1, _rowData.bingo_reward_type2, _rowData.bingo_reward_amount);
		}
		else
		{
			// Ratio 1 or less hides the ratio label and shows the full amount on the normal card
			// only.
			specialRewardRatio.gameObject.SetActive(false);
			_rewardCard.SetReward(_rowData.bingo_reward_type1, _rowData.bingo_reward_type2, _rowData.bingo_reward_amount);
		}
	}

	public bool CheckSpecialReward()
	{
		if (1 < _rowData.bingo_reward_ratio)
		{
			return true;
		}
		return false;
	}

	public void Collect()
	{
		Close();
	}
}
