/*
 * Builds a week of sponsor day entries under a table the first time it is enabled, and refreshes
 * the daily reward label on every enable. UpdateSponsors creates the seven AdditiveSponsorDay
 * instances only while the cached list is empty, so later enables reuse them. It then writes the
 * remaining and per-day reward counts and shows the cooldown object once none remain.
 */
using UnityEngine;
using System.Collections.Generic;
using DefsSponsor;
using Singleton;

public class AdditiveSponsor : MonoBehaviour
{
    public UITable tableDays;
    public AdditiveSponsorDay prefabSponsorDay;
    public UILabel labelDailyReward;
    public GameObject objectCooltime;

    List<AdditiveSponsorDay> _loadedSponsorDays = new List<AdditiveSponsorDay>();


    void OnEnable()
    {
        UpdateSponsors();
    }

    public void UpdateSponsors()
    {
        if(_loadedSponsorDays.Count == 0)
        { 
            // Index i is cast to SponsorDayOfWeek, so entry 0 gets enum value 0, entry 6 gets
            // value 6, and so on in order.
            for(int i = 0; i < 7; i++)
            {
                _loadedSponsorDays.Add(PluginUtil.Instantiate(prefabSponsorDay, tableDays.transform));
                _loadedSponsorDays[i].UpdateDay((SponsorDayOfWeek)i);
            }
        }

        // Remaining rewards for today are the per-day allowance minus the rewards already taken,
        // e.g. 5 - 2 = 3.
        uint residue = Singleton<GlobalValue>.Instance.sponsor_reward_count_per_day - Singleton<LocalUserData>.Instance.sponsor_reward_count;
        labelDailyReward.text = Localization.Format("Label_Adventure_Sponsor_Daily_Reward", residue, Singleton<GlobalValue>.Instance.sponsor_reward_count_per_day);

        // The cooldown object is visible only when the remaining count is exactly zero.
        objectCooltime.SetActive(residue == 0);
    }
}
