/*
 * Static helpers shared across the game: raycast hit testing, comparison by an Inequality value,
 * server-time bookkeeping, an animated count-up for labels, hex color parsing, easing lookup,
 * effect anchor lookup, decibel conversion, and comparers for sorting players and spawn infos. The
 * server-time helpers read serverTime and serverToLocalTimeGap on the CEO singleton. SetServerTime
 * fills both fields, so it has to run with a server timestamp before those helpers return
 * meaningful values.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

using MAFIA;
using MafiaDebug;
		
public class Util
{
    /// <summary>
    /// Casts up to 10000 units against the targetLayer mask and returns whether anything was hit,
    /// with the hit details in rch; hb is returned null.
    /// </summary>
    public static bool FindHittedObj(Ray r, out RaycastHit rch, int targetLayer, out HitBox hb)
    {
        hb = null;
        bool hitted = false;
        if (Physics.Raycast(r, out rch, 10000f, targetLayer))
        {
            hitted = true;
        }
        return hitted;
    }

    /// <summary>
    /// Any Inequality value without a case returns false.
    /// </summary>
    public static bool CheckInequality(float left, Inequality inequality, float right)
    {
        switch (inequality)
        {
            case Inequality.equals:
                return left == right;
            case Inequality.notEquals:
                return !(left == right);
            case Inequality.greaterThan:
                return left > right;
            case Inequality.greaterThanEqual:
                return left >= right;
            case Inequality.lessThan:
                return left < right;
            case Inequality.lessThanEqual:
                return left <= right;
            default:
                return false;
        }
    }

    public static void SetServerTime(string time)
    {
        // Parsing uses the invariant culture, so the result does not depend on the device locale;
        // a string DateTime.Parse cannot read throws FormatException.
        Singleton.Singleton<CEO>.Instance.serverTime = DateTime.Parse(time, CultureInfo.InvariantCulture);
        // The gap is the local clock minus the server clock. GetServerTime subtracts it from
        // DateTime.Now and ConvertToLocalTime adds it; for example, a local clock 30 s ahead gives
        // a gap of +30 s.
        Singleton.Singleton<CEO>.Instance.serverToLocalTimeGap = DateTime.Now - Singleton.Singleton<CEO>.Instance.serverTime;
    }

    public static double GetTimeStamp()
    {
        // Returns seconds since the Unix epoch of the stored serverTime, which is the value last
        // given to SetServerTime and not the current server time; one day after the epoch gives
        // 86400.
        return Singleton.Singleton<CEO>.Instance.serverTime.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;
    }

    public static DateTime ConvertToLocalTime(string time)
    {
        return ConvertToLocalTime(DateTime.Parse(time, CultureInfo.InvariantCulture));
    }

    public static DateTime ConvertToLocalTime(DateTime time)
    {
        return time + Singleton.Singleton<CEO>.Instance.serverToLocalTimeGap;
    }

    public static DateTime GetLocalTime()
    {
        return ConvertToLocalTime(DateTime.UtcNow);
    }

    public static TimeSpan GetTimeDiffFromServer(DateTime time)
    {
        return time - GetServerTime();
    }

    public static bool CheckTimePass(DateTime time)
    {
        // True once the given time is at or before the current server time, including an exact
        // match.
        return (time - GetServerTime()).TotalSeconds <= 0d;
    }

    public static DateTime GetServerTime()
    {
        return DateTime.Now - Singleton.Singleton<CEO>.Instance.serverToLocalTimeGap;
    }

    public static DateTime GetServerContentsResetTime(double addDays = 1d)
    {
        DateTime time = GetServerTime();
        time = time.AddDays(addDays);
        // Keeps only the date of server time plus addDays and returns 00:00:05 on that date. At
        // 14:30, addDays 1 gives the next day at 00:00:05; addDays 0.5 gives the same result,
        // since 14:30 plus 12 hours also falls on the next day.
        return new DateTime(time.Year, time.Month, time.Day, 0, 0, 5);
    }

    public static DateTime GetNextDayOfWeekDay(DateTime start, DayOfWeek day)
    {
        DateTime next = start.AddDays(1d);
        // The +7 keeps the left operand non-negative so % yields 0 to 6, and the result is 1 to 7
        // days after start, keeping start's time of day. Example: start Monday, day Monday gives
        // next Tuesday and (1 - 2 + 7) % 7 = 6, so the following Monday.
        int daysToAdd = ((int)day - (int)next.DayOfWeek + 7) % 7;
        return next.AddDays(daysToAdd);
    }

    /// <summary>
    /// Coroutine that counts the label from startValue toward startValue + addValue while pulsing
    /// its scale, driven by the progress values PluginUtil.TimeEnumerator yields for time.
    /// </summary>
    public static IEnumerator BounceLabel(float time, int countBounce, UILabel label, Vector3 scale, float startValue, float addValue)
    {
        IEnumerator floatE = PluginUtil.TimeEnumerator(time);
        float bounce = countBounce;
        // Caps the number of pulses at addValue, so adding 2 with countBounce 5 pulses only twice.
        if (countBounce > addValue)
        {
            bounce = addValue;
        }
        while (floatE.MoveNext())
        {
            float current = (float)floatE.Current;
            // PingPong of current * bounce * 2 rises from 0 to 1 and back once per 1/bounce of
            // progress. With bounce 3 and current 0.25 it is 0.5, which shrinks each axis by half
            // its scale component.
            float pingpong = Mathf.PingPong(current * bounce * 2f, 1f);
            // N0 formats with group separators and no decimals, rounding the interpolated value.
            label.text = string.Format("{0:N0}", startValue + addValue * current);
            label.transform.localScale = new Vector3(1f - pingpong * scale.x, 1f - pingpong * scale.y, 1f - pingpong * scale.z);
            yield return null;
        }
        yield return null;
    }

    public static Color HexToRGB(string hex)
    {
        // Both prefixes are removed wherever they occur. At least six hex digits must remain or
        // Substring throws, and with exactly eight the last pair is read as alpha.
        hex = hex.Replace("0x", string.Empty);
        hex = hex.Replace("#", string.Empty);
        byte a = 255;
        byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
        if (hex.Length == 8)
        {
            a = byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber);
        }
        // Example: "#FF8000" gives r 255, g 128, b 0 with alpha 255; Color32 converts implicitly
        // to a Color with 0 to 1 channels.
        return new Color32(r, g, b, a);
    }

    public static LeanTween.DelFunc GetEasingFunction(LeanTweenType type)
    {
        // The quadratic types map to LeanTween's Opt variants; linear, and any type without a
        // case, fall back to Mathf.Lerp.
        switch (type)
        {
            case LeanTweenType.linear:
                return Mathf.Lerp;
            case LeanTweenType.easeOutQuad:
                return LeanTween.easeOutQuadOpt;
            case LeanTweenType.easeInQuad:
                return LeanTween.easeInQuadOpt;
            case LeanTweenType.easeInOutQuad:
                return LeanTween.easeInOutQuadOpt;
            case LeanTweenType.easeInCubic:
                return LeanTween.easeInCubic;
            case LeanTweenType.easeOutCubic:
                return LeanTween.easeOutCubic;
            case LeanTweenType.easeInOutCubic:
                return LeanTween.easeInOutCubic;
            case LeanTweenType.easeInQuart:
                return LeanTween.easeInQuart;
            case LeanTweenType.easeOutQuart:
                return LeanTween.easeOutQuart;
            case LeanTweenType.easeInOutQuart:
                return LeanTween.easeInOutQuart;
            case LeanTweenType.easeInQuint:
                return LeanTween.easeInQuint;
            case LeanTweenType.easeOutQuint:
                return LeanTween.easeOutQuint;
            case LeanTweenType.easeInOutQuint:
                return LeanTween.easeInOutQuint;
            case LeanTweenType.easeInSine:
                return LeanTween.easeInSine;
            case LeanTweenType.easeOutSine:
                return LeanTween.easeOutSine;
            case LeanTweenType.easeInOutSine:
                return LeanTween.easeInOutSine;
            case LeanTweenType.easeInExpo:
                return LeanTween.easeInExpo;
            case LeanTweenType.easeOutExpo:
                return LeanTween.easeOutExpo;
            case LeanTweenType.easeInOutExpo:
                return LeanTween.easeInOutExpo;
            case LeanTweenType.easeInCirc:
                return LeanTween.easeInCirc;
            case LeanTweenType.easeOutCirc:
                return LeanTween.easeOutCirc;
            case LeanTweenType.easeInOutCirc:
                return LeanTween.easeInOutCirc;
            case LeanTweenType.easeInBounce:
                return LeanTween.easeInBounce;
            case LeanTweenType.easeOutBounce:
                return LeanTween.easeOutBounce;
            case LeanTweenType.easeInOutBounce:
                return LeanTween.easeInOutBounce;
            case LeanTweenType.easeInBack:
                return LeanTween.easeInBack;
            case LeanTweenType.easeOutBack:
                return LeanTween.easeOutBack;
            case LeanTweenType.easeInOutBack:
                return LeanTween.easeInOutBack;
            case LeanTweenType.easeInElastic:
                return LeanTween.easeInElastic;
            case LeanTweenType.easeOutElastic:
                return LeanTween.easeOutElastic;
            case LeanTweenType.easeInOutElastic:
                return LeanTween.easeInOutElastic;
            default:
                return Mathf.Lerp;
        }
    }

    public static List<Transform> GetTransform(Player player, BATTLE_EFFECT_POSITION_TYPE effectPosition)
    {
        if (player == null)
        {
            return null;
        }

        BattleObjectEffectManagerSet effectManager = null;
        // Position types are grouped by hundreds: 100-199 use the main shooter's selected gun,
        // 200-299 the main shooter, and 300-399 the car. Any other value returns null, as does any
        // missing link on the way, such as 150 with no gun selected.
        if ((int)effectPosition >= 100 && (int)effectPosition <= 199)
        {
            ShooterBase shooter = player.GetMainShooter();
            if (shooter == null)
            {
                return null;
            }
            GunBase gun = shooter.gunManager.selectedGun;
            if (gun == null)
            {
                return null;
            }
            effectManager = gun.effectManager;
        }
        else if ((int)effectPosition >= 200 && (int)effectPosition <= 299)
        {
            ShooterBase shooter = player.GetMainShooter();
            if (shooter == null)
            {
                return null;
            }
            effectManager = shooter.effectManager;
        }
        else if ((int)effectPosition >= 300 && (int)effectPosition <= 399)
        {
            MafiaCar car = player.GetCar();
            if (car == null)
            {
                return null;
            }
            effectManager = car.effectManager;
        }

        if (effectManager != null)
        {
            return effectManager.GetPos(effectPosition);
        }
        return null;
    }

    public static float LinearToDecibel(float linear)
    {
        float dB;
        if (linear != 0f)
        {
            // 20 times log10 gives amplitude decibels, so 1 gives 0 dB and 0.5 gives about -6.02
            // dB.
            dB = 20f * Mathf.Log10(linear);
        }
        else
        {
            // Zero maps to a -144 dB floor instead of negative infinity.
            dB = -144f;
        }
        return dB;
    }

    public static float DecibelToLinear(float dB)
    {
        // Inverse of LinearToDecibel: -6.02 dB gives about 0.5, while the -144 dB floor gives
        // about 6.3e-8 and not exactly 0.
        float linear = Mathf.Pow(10f, dB / 20f);
        return linear;
    }

    public static int ComparePlayerID(Player first, Player second)
    {
        // Sorts by player_id descending, so the larger id returns -1 and comes first.
        if (first.playerInfo.playerData.player_id > second.playerInfo.playerData.player_id)
        {
            return -1;
        }
        if (first.playerInfo.playerData.player_id < second.playerInfo.playerData.player_id)
        {
            return 1;
        }
        return 0;
    }

    public static int SortControllPlayer(Player first, Player second)
    {
        // Puts a player with controlledTarget set before one without it; first is checked before
        // second.
        if (first.playerInfo.playerData.controlledTarget)
        {
            return -1;
        }
        if (second.playerInfo.playerData.controlledTarget)
        {
            return 1;
        }
        return 0;
    }

    public static int SortUserPlayer(MafiaPacket.SpawnInfo first, MafiaPacket.SpawnInfo second)
    {
        // Moves the spawn whose spawn_id equals the local account_idx to the front; any other pair
        // compares equal.
        if (first.spawned_context_info.spawn_id == Singleton.Singleton<LocalUserData>.Instance.account_idx)
        {
            return -1;
        }
        if (second.spawned_context_info.spawn_id == Singleton.Singleton<LocalUserData>.Instance.account_idx)
        {
            return 1;
        }
        return 0;
    }

    public static int SortUserPlayerId(MafiaPacket.SpawnInfo first, MafiaPacket.SpawnInfo second)
    {
        // Same ordering as SortUserPlayer, but matches the unit's player_id against the local
        // user's player_id held by BattlePlayerInfoHolder.
        if (first.spawned_context_info.unit_id_info.player_id == Singleton.Singleton<BattlePlayerInfoHolder>.Instance.localUserIds.player_id)
        {
            return -1;
        }
        if (second.spawned_context_info.unit_id_info.player_id == Singleton.Singleton<BattlePlayerInfoHolder>.Instance.localUserIds.player_id)
        {
            return 1;
        }
        return 0;
    }

    public static void ShowErrorForDesigner(string error)
    {
        MafiaDebug.Debug.LogError(error);
    }
}
