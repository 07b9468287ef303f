/*
 * Defines the car stat block and the car unit record, both copied through protected copy
 * constructors behind virtual Clone methods. cCarInfo chains to its base constructor, then copies
 * stat and every skin entry deeply, so a clone shares no mutable objects with its source.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using MAFIA;
using MafiaDebug;
using System.Collections.Generic;
using System;

[Serializable]
public class cCarStat
{
    public ObscuredFloat mobility;
    public ObscuredFloat WaitTimeMin;
    public ObscuredFloat WaitTimeMax;
    public ObscuredFloat Distance;

    public cCarStat()
    {
    }

    protected cCarStat(cCarStat that)
    {
        this.mobility = that.mobility;
        this.WaitTimeMin = that.WaitTimeMin;
        this.WaitTimeMax = that.WaitTimeMax;
        this.Distance = that.Distance;
    }

    public virtual cCarStat Clone()
    {
        return new cCarStat(this);
    }

    /// <summary>
    /// Zeroes all four stats in place and keeps the same cCarStat instance.
    /// </summary>
    public void ClearData()
    {
        mobility = 0;
        WaitTimeMin = 0;
        WaitTimeMax = 0;
        Distance = 0;
    }
}

public class cCarInfo : cUnitBaseInfo
{
    public uint ID;
    public uint CarID;
    public string name;
    public string localName;
    public float MalfunctionPoint1;
    public float MalfunctionPoint2;
    public uint SoundIdx;
    public float maxHP;
    public cCarStat stat = new cCarStat();
    public List<cCarSkinInfo> skinInfo;

    public cCarInfo()
    {
        skinInfo = new List<cCarSkinInfo>();
    }

    protected cCarInfo(cCarInfo that) : base(that)
    {
        this.ID = that.ID;
        this.CarID = that.CarID;
        this.name = that.name;
        this.localName = that.localName;
        this.maxHP = that.maxHP;
        this.MalfunctionPoint1 = that.MalfunctionPoint1;
        this.MalfunctionPoint2 = that.MalfunctionPoint2;
        this.SoundIdx = that.SoundIdx;

        // A null source stat leaves the field initializer's fresh cCarStat in place, so a clone
        // always has a stat object.
        if (that.stat != null)
        {
            this.stat = that.stat.Clone();
        }

        this.skinInfo = new List<cCarSkinInfo>();
        // that.skinInfo must be non-null; the default constructor always creates it.
        for (int i = 0; i < that.skinInfo.Count; ++i)
        {
            this.skinInfo.Add(that.skinInfo[i].Clone());
        }
    }


    /// <summary>
    /// Returns the base type, so callers cast the result back, as cPlayerInfo does.
    /// </summary>
    public override cUnitBaseInfo Clone()
    {
        return new cCarInfo(this);
    }
}
