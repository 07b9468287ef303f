/*
 * Extends the chat tab red dot for the family tab. On enable it clears the dot and count. Only for
 * a player with a family does it then subscribe to chat message updates and run the donation,
 * family shop and message checks. Disabling unsubscribes and cancels any pending delayed dot.
 */
using UnityEngine;
using MAFIA.Chat;

public class FamilyChatChecker : ChatTabRedDot
{
    public override void OnEnable()
    {
        _EnableDot(false);
        _SetNewCount(0);

        if (Singleton.Singleton<LocalUserData>.Instance.family != null)
        {
            Singleton.Singleton<ChatManager>.Instance.updatedMessageCallback += _CheckNewMessage;

            _CheckRequestDonation();
            _CheckFamilyShopRefresh();
            _CheckNewMessage();
        }
    }

    public override void OnDisable()
    {
        Singleton.Singleton<ChatManager>.Instance.updatedMessageCallback -= _CheckNewMessage;
        CancelInvoke();
    }

    protected void _CheckFamilyShopRefresh()
    {
        if (MafiaPlayerPrefs.HasKey("FamilyShopLastUpdateTime") == false)
        {
            _EnableDot(true);
        }
        else
        {
            string lastUpdateTime = MafiaPlayerPrefs.GetString("FamilyShopLastUpdateTime");
            // The stored time is parsed with the invariant culture, so it must have been written
            // in an invariant-culture format.
            System.DateTime lastUpdate = System.DateTime.Parse(lastUpdateTime, System.Globalization.CultureInfo.InvariantCulture);

            System.TimeSpan timeSpan = Util.GetServerTime() - lastUpdate;

            if (1 <= timeSpan.TotalDays)
            {
                _EnableDot(true);
            }
            else
            {
                // Otherwise the dot is scheduled for midnight after the last update: a refresh at
                // 10:00 on day D waits until 00:00 on day D+1, measured from server time.
                System.DateTime resetTime = lastUpdate.AddDays(1);
                System.DateTime resetTimeDay = new System.DateTime(resetTime.Year, resetTime.Month, resetTime.Day);
                timeSpan = resetTimeDay - Util.GetServerTime();
                Invoke("_ShowRedDot", (float)timeSpan.TotalSeconds);
            }
        }
    }
}
