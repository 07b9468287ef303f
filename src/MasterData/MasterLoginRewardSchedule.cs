/*
 * Holds one login reward schedule's period and asset names and checks the period against the
 * server clock.
 */
using System;
using Singleton;

namespace MasterData {
/// <summary>
/// 로그인 보상 스케쥴 정보.
/// </summary>
[Serializable]
public class MasterLoginRewardSchedule
{
    public uint     ID;
    public string   Name;
    public DateTime StartDate;
    public DateTime EndDate;
    public string Prefab_AssetBundle;
    public string Prefab_Name;
    public string Texture_AssetBundle;
    public string Texture_Name;
    public string ButtonTexture_AssetBundle;
    public string ButtonTexture_Name;
    public uint     EventBannerID;

    public bool IsPeriodUnlimited
    {
        // True only when EndDate equals the global maximum date exactly, to the tick.
        get { return (EndDate - Singleton<GlobalValue>.Instance.MaxDateTime).TotalDays == 0; }
    }

    public bool IsInPeriod
    {
        get
        {
            DateTime nowTime = Util.GetServerTime();
            // Both bounds are inclusive, so the start and end instants themselves count as in
            // period.
            return StartDate <= nowTime && nowTime <= EndDate ? true : false;
        }
    }
}
}
