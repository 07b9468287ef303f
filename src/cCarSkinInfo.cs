/*
 * A plain record of a car skin's IDs, description, asset bundle and prefab names. Its virtual
 * Clone is built on the protected copy constructor so subclasses can copy themselves.
 */
using MafiaDebug;
using UnityEngine;

public class cCarSkinInfo
{
    public uint ID;
    public uint CarID_TCar_CarID;
    public string desc;
    public string assetBundleName;
    public string prefabName;

    public cCarSkinInfo()
    {
    }

    protected cCarSkinInfo(cCarSkinInfo that)
    {
        this.ID = that.ID;
        this.CarID_TCar_CarID = that.CarID_TCar_CarID;
        this.desc = that.desc;
        this.assetBundleName = that.assetBundleName;
        this.prefabName = that.prefabName;
    }

    public virtual cCarSkinInfo Clone()
    {
        return new cCarSkinInfo(this);
    }
}
