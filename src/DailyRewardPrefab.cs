/*
 * Fills a login reward calendar for one schedule. Init caches the user's login reward state, which
 * the day cells read through WasLoginReward, then sets the background texture, the period label
 * and the next-reward countdown from the master schedule, and finally rebuilds the grid from the
 * schedule's master reward rows. The cache must be set before _Init and before the cells are
 * added, since both read it.
 */
using UnityEngine;
using MafiaPacket;
using Singleton;

public class DailyRewardPrefab : MonoBehaviour
{
    public UIPanel rootPanel = null;

    // 달력
    public GridBase dailyRewardGrid = null;
    public UITexture textureBG = null;

    // periodLabel
    public UILabel labelPeriod = null;
    public UILabel labelNextReward = null;

    protected MasterData.WASObject_LoginReward _wasLoginReward = null;
    public MasterData.WASObject_LoginReward WasLoginReward { get { return _wasLoginReward; } }

    /// <summary>
    /// Virtual so the fixed-list variant can write into preset cells instead of the grid.
    /// </summary>
    public virtual void Init(uint scheduleID)
    {
        _wasLoginReward = Singleton<LocalUserData>.Instance.GetLoginReward(scheduleID);

        _Init(scheduleID);

        // Cleared first so calling Init again, for example for another schedule, does not stack
        // old cells under new ones.
        dailyRewardGrid.ClearChilds();
        dailyRewardGrid.AddCells(MasterTable.Instance.GetMasterLoginRewardArray(scheduleID));
    }

    protected void _Init(uint scheduleID)
    {
        MasterData.MasterLoginRewardSchedule masterSchedule = GetLoginSchedule(scheduleID);

        // A missing schedule logs and skips all labels and the texture; Init still fills the grid
        // afterwards.
        if (masterSchedule == null)
        {
            MafiaDebug.Debug.LogErrorFormat("DailyRewardPrefab - MasterLoginRewardSchedule is null. schuduleID:{0}", scheduleID);
            return;
        }

        SetTexture(masterSchedule.Texture_AssetBundle, masterSchedule.Texture_Name);

        // Unlimited schedules hide the period; others show start and end dates as yyMMdd.
        if (masterSchedule.IsPeriodUnlimited)
        {
            labelPeriod.gameObject.SetActive(false);
        }
        else
        {
            labelPeriod.gameObject.SetActive(true);
            labelPeriod.text = Localization.Format("Label_SeasonStartDesc", PluginUtil.TimeToString(masterSchedule.StartDate, PluginUtil.enTimeType.yyMMdd), PluginUtil.TimeToString(masterSchedule.EndDate, PluginUtil.enTimeType.yyMMdd));
        }

        // When a reward can be received now the countdown is hidden; otherwise it counts down to
        // the next day.
        if (_wasLoginReward.IsReceivable == true)
        {
            labelNextReward.gameObject.SetActive(false);
        }
        else
        {
            labelNextReward.gameObject.SetActive(true);

            // Counts to midnight after the server time: at 22:30:15 the next day's date gives
            // 00:00:00, so the label shows 01:29:45.
            System.DateTime curTime = Util.GetServerTime();

            System.DateTime nextTime = curTime.AddDays(1);
            System.DateTime nextDay = new System.DateTime(nextTime.Year, nextTime.Month, nextTime.Day);

            labelNextReward.text = Localization.Format("Label_NextReward_Time", PluginUtil.TimeToString(nextDay - curTime, PluginUtil.enTimeType.hhmmss));
        }
    }

    protected MasterData.MasterLoginRewardSchedule GetLoginSchedule(uint scheduleID)
    {
        return MasterTable.Instance.GetMasterLoginRewardSchedule(scheduleID);
    }

    protected void SetTexture(string TextureAssetBundle, string TextureName)
    {
        // An empty name keeps whatever texture is already set.
        if (!string.IsNullOrEmpty(TextureName))
        {
            textureBG.mainTexture = Singleton<ResourceManager>.Instance.LoadAsset<Texture>(TextureAssetBundle, TextureName, LoadedAssetType.Local);
        }
    }
}
