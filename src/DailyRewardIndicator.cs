/*
 * Shows how many login reward schedules currently have a reward to receive, hides the count label
 * when there are none, and reports that on/off state to an optional DrawerChecker keyed by this
 * object's name. It recounts on enable and on every DailyRewardUpdated broadcast.
 */
using UnityEngine;
using MafiaPacket;
using Singleton;

public class DailyRewardIndicator : MonoBehaviour
{
    public UILabel labelRewardCount = null;
    public DrawerChecker drawerChecker = null;

    void OnEnable()
    {
        RadioStation.OnDailyRewardUpdated += this.UpdateDailyRewardCount;
        // The argument does not affect the count; every schedule is counted whatever ID is passed.
        this.UpdateDailyRewardCount(0);
    }

    void OnDisable()
    {
        RadioStation.OnDailyRewardUpdated -= this.UpdateDailyRewardCount;
    }

    void UpdateDailyRewardCount(uint scheduleID)
    {
        bool indicatorEnable = false;

        var loginRewardArray = Singleton<LocalUserData>.Instance.GetLoginRewards();
        if (loginRewardArray == null
            || loginRewardArray.Length == 0 )
        {
            indicatorEnable = false;
        }
        else
        {
            int count = 0;
            for (int i = 0; i < loginRewardArray.Length; ++i)
            {
                if (loginRewardArray[i].IsReceivable)
                {
                    count++;
                }
            }

            // Two receivable schedules show "2"; with none the label is hidden and its text is
            // left as it was.
            if (count > 0)
            {
                indicatorEnable = true;
                labelRewardCount.text = count.ToString();
            }
            else
            {
                indicatorEnable = false;
            }
        }

        labelRewardCount.gameObject.SetActive(indicatorEnable);

        if (drawerChecker != null)
        {
            // Keyed by the GameObject name, so the drawer tells its indicators apart by name.
            drawerChecker.UpdateState(gameObject.name, indicatorEnable);
        }
    }
}
