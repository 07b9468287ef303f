/*
 * Applies the same scheme as GunBaseStat to shooter-wide time ratios. InitData takes the given
 * info as NowStat, keeps a Clone as OriginStat and starts a cleared AddStat. Each setter replaces
 * one bonus and writes base plus bonus into NowStat. Using a setter before InitData throws a
 * NullReferenceException, because AddStat is still null.
 */
using UnityEngine;
public class ShooterBaseStat
{
    public cShooterBaseInfo NowStat;
    public cShooterBaseInfo OriginStat;
    private cShooterBaseInfo AddStat;
    public ShooterBaseStat()
    {
    }

    public void InitData(cShooterBaseInfo originData)
    {
        NowStat = originData;
        // The as cast yields null if Clone returns another type, and then every later setter would
        // fail.
        OriginStat = originData.Clone() as cShooterBaseInfo;
        AddStat = new cShooterBaseInfo();
        AddStat.Clear();
    }
    public float add_SitTimeRatio
    {
        get
        {
            return AddStat.SitTimeRatio;
        }

        set
        {
            AddStat.SitTimeRatio = value;
            // Example: a base ratio of 1 with add_SitTimeRatio = -0.25 gives a live ratio of 0.75,
            // and setting 0 again restores 1.
            NowStat.SitTimeRatio = OriginStat.SitTimeRatio + AddStat.SitTimeRatio;
        }
    }

    public float add_StandTimeRatio
    {
        get
        {
            return AddStat.StandTimeRatio;
        }

        set
        {
            AddStat.StandTimeRatio = value;
            NowStat.StandTimeRatio = OriginStat.StandTimeRatio + AddStat.StandTimeRatio;
        }
    }

    public float add_SwapTimeRatio
    {
        get
        {
            return AddStat.SwapTimeRatio;
        }

        set
        {
            AddStat.SwapTimeRatio = value;
            NowStat.SwapTimeRatio = OriginStat.SwapTimeRatio + AddStat.SwapTimeRatio;
        }
    }

    public float add_ReloadTimeRatio
    {
        get
        {
            return AddStat.ReloadTimeRatio;
        }

        set
        {
            AddStat.ReloadTimeRatio = value;
            NowStat.ReloadTimeRatio = OriginStat.ReloadTimeRatio + AddStat.ReloadTimeRatio;
        }
    }

    public float add_FirerateTimeRatio
    {
        get
        {
            return AddStat.FirerateTimeRatio;
        }

        set
        {
            AddStat.FirerateTimeRatio = value;
            NowStat.FirerateTimeRatio = OriginStat.FirerateTimeRatio + AddStat.FirerateTimeRatio;
        }
    }
}
