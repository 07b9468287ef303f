/*
 * Holds four HP values stored as ObscuredFloat instead of plain float. Clone returns a new object
 * holding the same four values, assigned one by one in the protected copy constructor.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class cAvataHPInfo
{
    public ObscuredFloat maxHP;
    public ObscuredFloat recoverHP;
    public ObscuredFloat recoverRatio;
    public ObscuredFloat recoverStartHP;

    public cAvataHPInfo()
    {
    }

    protected cAvataHPInfo(cAvataHPInfo that)
    {
        this.maxHP = that.maxHP;
        this.recoverHP = that.recoverHP;
        this.recoverRatio = that.recoverRatio;
        this.recoverStartHP = that.recoverStartHP;
    }

    public virtual cAvataHPInfo Clone()
    {
        return new cAvataHPInfo(this);
    }
}
