/*
 * Describes one event row from master data and decides whether that event is running now.
 * Daily-reward events are judged by the user's login reward whose schedule points back to this
 * event's ID. Hot-time events count as running while any hot time is open. All other events, and
 * hot-time events when none is open, pass only if server time falls inside the start and end
 * datetimes.
 */
using System;

using Singleton;

namespace MasterData
{
    [Serializable]
    public class MasterEvent
    {
        public uint ID;
        public string EventName;
        public DateTime StartDatetime;
        public DateTime EndDatetime;
        public string AssetBundle;
        public string BannerPrefab;
        public string Target;
        public string EventTargetType;
        public uint Order;

        public bool IsBeingHeld()
        {
            // This branch always returns. A missing reward list or no matching schedule gives
            // false, and the date window below is never consulted.
            if (IsDailyRewardEvent)
            {
                var loginRewards = Singleton<LocalUserData>.Instance.GetLoginRewards();

                if (loginRewards == null)
                    return false;

                for (int i = 0; i < loginRewards.Length; i++)
                {
                    var masterLoginReward = MasterTable.Instance.GetMasterLoginRewardSchedule(loginRewards[i].login_reward_schedule_master_id);

                    if (masterLoginReward == null)
                        continue;

                    // The first reward whose schedule's EventBannerID equals this event's ID
                    // decides the result. Schedules that are not found are skipped.
                    if (masterLoginReward.EventBannerID == ID)
                        return loginRewards[i].IsBeingHeld;
                }

                return false;
            }
            else if (IsHotTimeEvent)
            {
                var hotTimes = MasterTable.Instance.GetOpendHotTime();
                // If no hot time is open, control falls through to the date check below instead of
                // returning false.
                if (hotTimes != null && hotTimes.Length > 0)
                    return true;
            }

            var now = Util.GetServerTime();
            // Both bounds are inclusive, so an event is held at exactly its start and end
            // instants.
            return (StartDatetime <= now && now <= EndDatetime);
        }

        public bool IsWebEvent { get { return this.EventTargetType == "WebEvent"; } }
        public bool IsDailyRewardEvent { get { return this.EventTargetType == "DailyReward"; } }
        public bool IsHotTimeEvent { get { return this.EventTargetType == "HotTime"; } }
    }
}
