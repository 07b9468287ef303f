/*
 * Notification payloads: a base type keyed by popup type, a reward variant holding a list of
 * rewards, and a level-up variant. Base equality compares only notificationType, so two payloads
 * of the same popup type count as equal. Reward payloads override this to never compare equal, not
 * even to themselves.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class NotificationData
{
    public NotificationPopupType notificationType;
    public System.Action callbackNotificationDialogClose;

    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;

        NotificationData other = obj as NotificationData;

        if (other == null)
            return false;

        return notificationType == other.notificationType;
    }
};


// 보상 획득시 팝업
public class NotificationRewardData : NotificationData
{
    public NotificationRewardCategory rewardCategory;
    public List<MasterData.BaseReward> notificationData;

    public NotificationRewardData(NotificationRewardCategory category, MasterData.BaseReward rewardData, System.Action callBack = null)
    {
        rewardCategory = category;

        notificationType = NotificationPopupType.Reward;

        notificationData = new List<MasterData.BaseReward>();
        notificationData.Add(rewardData);

        callbackNotificationDialogClose = callBack;
    }

    public NotificationRewardData(NotificationRewardCategory category, MasterData.BaseReward[] rewardData, System.Action callBack = null)
    {
        rewardCategory = category;

        notificationType = NotificationPopupType.Reward;

        // Copies the array's elements into a new list, so later changes to the array do not reach
        // it; a null array throws here.
        notificationData = new List<MasterData.BaseReward>(rewardData);

        callbackNotificationDialogClose = callBack;
    }

    /// <summary>
    /// Always false, so any equality-based lookup or removal treats each reward payload as
    /// distinct.
    /// </summary>
    public override bool Equals(object obj)
    {
        return false;
    }
};

// 레벨업 팝업
public class NotificationLevelUpData : NotificationData
{
    public NotificationLevelUpData(System.Action callBack = null)
    {
        notificationType = NotificationPopupType.LevelUp;
        callbackNotificationDialogClose = callBack;
    }
}
