using System;
using System.Globalization;

/// <summary>
/// Shop badge. It shows when no visit has been stored or a full day has passed, and otherwise is
/// scheduled for the next midnight after the stored time.
/// </summary>
public class FamilyShopRedDot : FamilyRedDot
{
    public void OnEnable()
    {
        _EnableDot(false);
        if (MafiaPlayerPrefs.HasKey("FamilyShopLastUpdateTime") == false)
        {
            _EnableDot(true);
        }
        else
        {
            string dt = MafiaPlayerPrefs.GetString("FamilyShopLastUpdateTime");
            // The stored time is parsed with the invariant culture, so it must be saved in a
            // culture-independent format.
            DateTime lastUpdateTime = DateTime.Parse(dt, System.Globalization.CultureInfo.InvariantCulture);
            

            System.TimeSpan t = Util.GetServerTime() - lastUpdateTime;
            if (1 <= t.TotalDays)
            {
                _EnableDot(true);
            }
            else
            {
                DateTime tomorrow = lastUpdateTime.AddDays(1);
                // The time of day is truncated to midnight. For example, a visit at 15:00
                // schedules the dot for 00:00 two days later.
                DateTime edge = new DateTime(tomorrow.Year, tomorrow.Month, tomorrow.Day);
                t = edge - Util.GetServerTime();
                Invoke("_ShowRedDot", (float)t.TotalSeconds);
            }
        }
    }
}
