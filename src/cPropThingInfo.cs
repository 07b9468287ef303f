/*
 * Defines prop units (cPropInfo and its box subtype cCarBoxInfo), a gold truck box set, and the
 * gold truck car that owns a lock prop and that box set. Each class chains its protected copy
 * constructor to its base and exposes it through an overriding or virtual Clone.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using MafiaDebug;
using System.Collections.Generic;

public class cPropInfo : cUnitBaseInfo
{
	public MAFIA.UNIT_PROP_TYPE unitpPartType;
	public float maxHP;

	public cPropInfo()
    {
    }

    protected cPropInfo(cPropInfo that) : base(that)
    {
        this.unitpPartType = that.unitpPartType;
        this.maxHP = that.maxHP;
    }

    public override cUnitBaseInfo Clone()
    {
        return new cPropInfo(this);
    }
}

public class cCarBoxInfo : cPropInfo
{
	public MAFIA.UNIT_BOX_SIZE_TYPE sizeType;

    public cCarBoxInfo()
    {
    }

    protected cCarBoxInfo(cCarBoxInfo that) : base(that)
    {
        this.sizeType = that.sizeType;
    }

    public override cUnitBaseInfo Clone()
    {
        return new cCarBoxInfo(this);
    }
}

public class cGoldTruckBox
{
    public string boxPositionSetPrefabName;
    public List<cCarBoxInfo> boxes;

    public cGoldTruckBox()
    {
    }

    protected cGoldTruckBox(cGoldTruckBox that)
    {
        this.boxPositionSetPrefabName = that.boxPositionSetPrefabName;
        this.boxes = new List<cCarBoxInfo>();
        // boxes must be non-null. Each box is cloned through the virtual Clone and cast back.
        for (int i = 0; i < that.boxes.Count; ++i)
        {
            this.boxes.Add(that.boxes[i].Clone() as cCarBoxInfo);
        }
    }

    public virtual cGoldTruckBox Clone()
    {
        return new cGoldTruckBox(this);
    }
}

public class cGoldTruck : cCarInfo
{
	public cPropInfo        lockInfo;
	public cGoldTruckBox    boxInfo;

	public cGoldTruck()
	{
	}

	/// <summary>
	/// Like the car fields, lockInfo and boxInfo are cloned from the source, not shared.
	/// </summary>
	protected cGoldTruck(cGoldTruck that) : base(that)
	{
       this.lockInfo = that.lockInfo != null ? that.lockInfo.Clone() as cPropInfo : null;
       this.boxInfo = that.boxInfo != null ? that.boxInfo.Clone() : null;
	}

	/// <summary>
	/// The car fields are copied deeply through the base constructor. The given lock and box
	/// objects are stored as they are, so they stay shared with the caller.
	/// </summary>
	public cGoldTruck(cCarInfo that, cPropInfo thatLockInfo, cGoldTruckBox thatBoxInfo) : base(that)
    {
        lockInfo = thatLockInfo;
        boxInfo = thatBoxInfo;
    }

	public override cUnitBaseInfo Clone()
	{
		return new cGoldTruck(this);
	}
}
