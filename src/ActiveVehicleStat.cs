/*
 * Keeps three stat sets for a car (current values, a base copy and bonus amounts) plus an option
 * set whose single ratio starts at 1. InitData must run first to fill them. After that, each add_
 * property writes a bonus and rebuilds the current value as base plus bonus.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class CarOptionStat
{
    public float carDamage1MobilityReduleRatio = 1f;
}

[System.Serializable]
public class CarBaseStat
{
    [SerializeField]
    public cCarStat NowCarStat;

    [SerializeField]
    public cCarStat OriginCarStat;

    [SerializeField]
    public cCarStat AddCarStat;

    [SerializeField]
    public CarOptionStat optionStat;

    public void InitData(cCarStat originStat)
    {
        // NowCarStat keeps originStat as passed. OriginCarStat takes the Clone() result, which the
        // setters below use as the fixed base.
        NowCarStat = originStat;
        OriginCarStat = originStat.Clone();

        AddCarStat = new cCarStat();
        AddCarStat.ClearData();
		optionStat = new CarOptionStat ();
    }

    #region

    public float add_mobility
    {
        get { return (float)AddCarStat.mobility; }
        set
        {
            // The new bonus replaces the old one rather than adding to it. With base mobility 5,
            // setting 2 gives 7, and then setting 3 gives 8, not 10. The getter returns only the
            // bonus, not the total.
            AddCarStat.mobility = (ObscuredFloat)value;
            NowCarStat.mobility = 
                (ObscuredFloat)((float)OriginCarStat.mobility 
                + (float)AddCarStat.mobility);
        }
    }

    public float add_WaitTimeMin
    {
        get { return (float)AddCarStat.WaitTimeMin; }
        set
        {
            AddCarStat.WaitTimeMin = (ObscuredFloat)value;
            NowCarStat.WaitTimeMin =
                (ObscuredFloat)((float)OriginCarStat.WaitTimeMin
                + (float)AddCarStat.WaitTimeMin);
        }
    }

    public float add_WaitTimeMax
    {
        get { return (float)AddCarStat.WaitTimeMax; }
        set
        {
            AddCarStat.WaitTimeMax = (ObscuredFloat)value;
            NowCarStat.WaitTimeMax =
                (ObscuredFloat)((float)OriginCarStat.WaitTimeMax
                + (float)AddCarStat.WaitTimeMax);
        }
    }

    public float add_Distance
    {
        get { return (float)AddCarStat.Distance; }
        set
        {
            AddCarStat.Distance = (ObscuredFloat)value;
            NowCarStat.Distance =
                (ObscuredFloat)((float)OriginCarStat.Distance
                + (float)AddCarStat.Distance);
        }
    }

    #endregion end of 차량

}
