/*
 * Shows a cooldown timer only when today's league star box opens have reached the daily limit.
 * When the timer calls back, it fetches the star box from the server again and redraws the linked
 * LeagueStarBoxInfo panel.
 */
using UnityEngine;
using Debug = MafiaDebug.Debug;

public class LeagueStarBoxCooltime : MonoBehaviour
{
    public LeagueStarBoxInfo leagueStarBoxInfo;
    public Cooltimer cooltimer;

    void OnEnable()
    {
        _UpdateCooltime();
    }

    void _UpdateCooltime()
    {
        if (LocalUserData.Instance.league_star_box == null)
        {
            cooltimer.gameObject.SetActive(false);
            return;
        }

        // If opens are still left today, for example 2 of 3, there is no cooldown to show.
        if (LocalUserData.Instance.league_star_box.league_star_box_open_count < GlobalValue.Instance.league_star_box_open_count_per_day)
        {
            cooltimer.gameObject.SetActive(false);
            return;
        }

        cooltimer.gameObject.SetActive(true);
        cooltimer.StartCoolTime(Util.GetServerContentsResetTime(1), _GetLeagueStarBoxInfo);
    }

    void _GetLeagueStarBoxInfo()
    {
        var was = new WAS_GET_LEAGUE_STAR_BOX();
        was.resWasDataSuccessFn += _packet =>
        {
            leagueStarBoxInfo.UpdateUI();
        };

        was.Send();
    }
}
