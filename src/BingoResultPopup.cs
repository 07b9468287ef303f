/*
 * Shows a reward card when opened and reveals the touch button keepTime seconds later through
 * Invoke.
 */
using UnityEngine;

public class BingoResultPopup : PopupBase
{
	public RewardCard rewardCardPrefab;

	public GameObject rewardPivot;

	public GameObject touchButton;

	private RewardCard _rewardCard;

	public float keepTime = 1f;

	public void OnDisable()
	{
		// Cancels a pending reveal so it cannot fire after the popup is disabled.
		CancelInvoke("EnableTouchButton");
	}

	public void OnEnable()
	{
		touchButton.SetActive(false);
	}

	public override void OnOpenEnter(object data, System.Action callback)
	{
		SetReward();
		base.OnOpenEnter(data, callback);
	}

	public void SetReward()
	{
		// The card is created once and reused on later openings.
		if (null == _rewardCard)
		{
			_rewardCard = UnityEngine.Object.Instantiate(rewardCardPrefab);
			_rewardCard.transform.parent = rewardPivot.transform;
			PluginUtil.InitLocalTransform(_rewardCard.transform);
		}
		_rewardCard.SetReward(DefsReward.RewardType.GEM, 0u, 10u);
		Invoke("EnableTouchButton", keepTime);
	}

	public void EnableTouchButton()
	{
		touchButton.SetActive(true);
	}
}
