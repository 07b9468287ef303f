/*
 * Calendar variant that writes the schedule's reward rows into preset day cells instead of a grid,
 * still caching the user's state before _Init and before the cells read it.
 */
using UnityEngine;
using MafiaPacket;
using Singleton;

public class DailyRewardPrefabFixedList : DailyRewardPrefab
{
    public DailyRewardCardCell[] rewardList = null;

    public override void Init(uint scheduleID)
    {
        _wasLoginReward = Singleton<LocalUserData>.Instance.GetLoginReward(scheduleID);

        _Init(scheduleID);

        var array = MasterTable.Instance.GetMasterLoginRewardArray(scheduleID);

        // Cell i gets row i, so the master array needs at least as many rows as rewardList has
        // cells.
        for (int i = 0; i < rewardList.Length; ++i)
        {
            rewardList[i].UpdateDailyReward(array[i]);
        }
    }
}
