/*
 * On enable, hides the cooldown timer while daily sponsor rewards remain. Once the count reaches
 * the daily limit, it runs the timer until the server's contents reset time, then refetches
 * sponsor data and refreshes the sponsor display.
 */
using UnityEngine;

public class SponsorRewardCooltime : MonoBehaviour 
{
    public AdditiveSponsor additiveSponsor;

    public Cooltimer cooltimer;

    void OnEnable()
    {
        _UpdateCooltime();        
    }

    private void _UpdateCooltime()
    {
        // Rewards remain while the received count is below the per-day limit, e.g. 2 of 3.
        if (Singleton<GlobalValue>.Instance.sponsor_reward_count_per_day > Singleton<LocalUserData>.Instance.sponsor_reward_count)
        {
            cooltimer.gameObject.SetActive(false);
        }
        else
        {
            cooltimer.gameObject.SetActive(true);
            cooltimer.StartCoolTime(Util.GetServerContentsResetTime(1), _GetSponsorInfo);
        }
    }

    private void _GetSponsorInfo()
    {
        WAS_GET_SPONSOR spon = new WAS_GET_SPONSOR();
        spon.resWasDataSuccessFn += (WASPacketBase _packet) =>
        {           
            additiveSponsor.UpdateSponsors();
        };
        spon.Send(true);
    }
}
