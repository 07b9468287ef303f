/*
 * Shows the current league season number and the time left until the season ends. It fetches the
 * league schedule from the server on the first enable and caches it for later ones. While the
 * season is still running, it also schedules a new-season local push for the end time.
 */
using UnityEngine;

public class LeagueSeasonInfo : MonoBehaviour
{
    public UILabel labelSeasonEnd;
    public UILabel labelSeason;

    private MasterData.WASObject_LeagueSchedule _schedule;

    void OnEnable()
    {
        labelSeason.text = Singleton.Singleton<LocalUserData>.Instance.league.season.ToString();

        if (_schedule != null)
        {
            _UpdateEndTime();
        }
        else
        {
            WAS_GET_LEAGUE_SCHEDULE packet = new WAS_GET_LEAGUE_SCHEDULE();
            // Only the custom data block keyed "league_schedule" is parsed; other keys are
            // accepted and ignored.
            packet.resReadWasCustomDataFn += (reader, _str) =>
            {
                if (_str == "league_schedule")
                {
                    _schedule = LitJson.JsonMapper.ToObject<MasterData.WASObject_LeagueSchedule>(reader);
                }

                return WasDataResult.Success;
            };
            packet.resWasDataSuccessFn += (_packet) =>
            {
                // A successful response without that block leaves the end label as it was.
                if (_schedule != null)
                {
                    _UpdateEndTime();
                }
            };

            // A network failure shows a wait-for-server message and closes the league popup when
            // the player confirms.
            packet.resNetErrorFn = (_packet) =>
            {
                    PopupManager.InfoOK("Info_Msg_WaitForServer", () =>
                    {
                        PopupManager.Close<LeaguePopup>();
                    });
            };
            packet.Send();
        }
    }

    private void _UpdateEndTime()
    {
        if ((_schedule.end_datetime - Util.GetServerTime()).TotalMinutes > 0)
        {
            labelSeasonEnd.gameObject.SetActive(true);
            // The remaining time is written once per call; nothing here refreshes it while the
            // object stays enabled.
            labelSeasonEnd.text = PluginUtil.TimeToString(Util.GetTimeDiffFromServer(_schedule.end_datetime));

            Singleton.Singleton<PushMessageManager>.Instance.CreateLocalPush(NOTIFICATIONS_ID.NEW_SEASON, (int)Util.GetTimeDiffFromServer(_schedule.end_datetime).TotalSeconds);
        }
        else
        {
            labelSeasonEnd.gameObject.SetActive(false);
        }
    }
}
