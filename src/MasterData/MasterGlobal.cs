/*
 * Holds several serializable master-data rows: family regions, advertisement mileage steps, hot
 * time entries, gun level swaps and family fame bonuses. Only the hot time row has logic. It maps
 * its type to an icon index, tests whether server time lies in its window, and formats its period,
 * countdown and bonus text for display.
 */
using System;

namespace MasterData
{
	#region Family
    [Serializable]
    public class MasterFamilyRegion
    {
        public uint Order;
        public string Name;
        public string Code3;
        public string Code2;
        public string Desc;
    }
	#endregion

	[Serializable] public class MasterAdvertisementMileage
	{
		public uint Step;
		public uint NeedMileage;
		public uint RepeatType;
		public uint RewardType1;
		public uint RewardType2;
		public uint Amount;
	}
	
	[Serializable]
    public class MasterHotTime
    {
        public uint ID;
        public string Type;
        public uint Visible;
        public DateTime StartDatetime;
        public DateTime EndDatetime;
        public uint BonusType;
        public uint BonusRatio;
        public string LocalBonus;

        public int HotTimeIconIndex
        {
            get
            {
                // Matching is exact and case-sensitive, and the labels must equal the data's Type
                // strings as written. Any other value, including null, gives icon 0.
                switch(this.Type)
                {
                    case "Family":
                        return 1;
                    case "MisstionBoard":
                        return 2;
                }
                return 0;
            }
        }

        public bool IsBeingHeld
        {
            get
            {
                var curTime = Util.GetServerTime();
                // Both bounds are inclusive, the same window rule as MasterEvent.IsBeingHeld.
                return (StartDatetime <= curTime && curTime <= EndDatetime);
            }
        }

        public string LocalizedPeriod
        {
            get
            {
                // The stored times are converted with the device's time zone, and only hours and
                // minutes are shown. For example, a window from 09:00 to 11:00 the next day
                // renders as "09:00 - 11:00".
                var tz = System.TimeZone.CurrentTimeZone;
                var start = tz.ToLocalTime(StartDatetime);
                var end = tz.ToLocalTime(EndDatetime);

                return string.Format("{0} - {1}", start.ToString("HH:mm"), end.ToString("HH:mm"));
            }
        }

        public string LocalizedNextTime
        {
            get
            {
                // Server time is subtracted from the start, so the span goes negative once the hot
                // time has begun.
                return PluginUtil.TimeToString(StartDatetime - Util.GetServerTime(), 1);
            }
        }

        public string LocalizedBonus
        {
            // LocalBonus serves as the localization format key, with BonusRatio as its only
            // argument.
            get { return Localization.Format(LocalBonus, BonusRatio); }
        }
    }
	
	[Serializable] public class MasterGunLevelSwap
	{
		public uint Rarity;
		public uint LevelGap;
		public uint DM;
	}
	
	#region Family
	[Serializable] public class MasterFamilyFame
	{
		public uint LeagueID;
		public uint WinBonus;
		public uint LoseBonus;
	}
	#endregion
}
