/*
 * Shows one point on a reward track in one of three looks and reports clicks back through the
 * callback given on its last update.
 */
using System;
using UnityEngine;

public class ChallengeAdditionalRewardPoint : MonoBehaviour
{
    public enum RewardStatus
    {
        CurrentReward = 0,
        Reward,
        CollectedReward,
    }

    public ObjectSelector rewardSelector;

    private Action<ChallengeAdditionalRewardPoint> _onSelect = null;
    private uint _winCondition = 0;

    public uint WinCondition
    {
        get { return _winCondition; }
    }

    public void UpdateUI(uint win, RewardStatus type, Action<ChallengeAdditionalRewardPoint> onClick = null)
    {
        _winCondition = win;
        _onSelect = onClick;
	    // The enum value is used directly as the selector index: CurrentReward is 0, Reward is 1
	    // and CollectedReward is 2.
	    rewardSelector.Select((int)type);
    }

    public void OnSelectPoint()
    {
        if (_onSelect != null)
        {
            _onSelect.Invoke(this);
        }
    }
}
