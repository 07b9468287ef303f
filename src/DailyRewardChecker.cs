/*
 * Each time it is enabled, shows objectDailyReward only when local user data holds at least one
 * login reward schedule, and hides it when that array is null or empty.
 */
using UnityEngine;
using Singleton;

public class DailyRewardChecker : MonoBehaviour
{
    public GameObject objectDailyReward = null;

    void OnEnable()
    {
        var loginRewardArray = Singleton<LocalUserData>.Instance.GetLoginRewards();

        if (loginRewardArray == null || loginRewardArray.Length == 0)
        {
            objectDailyReward.SetActive(false);
            return;
        }

        objectDailyReward.SetActive(true);
    }
}
