/// <summary>
/// Holds a costume type with the asset bundle name and prefab name for it; Clone builds a copy
/// through the protected copy constructor, which a derived class can chain to.
/// </summary>
public class cAvataCostumeInfo
{
    public DefsCostume.COSTUME_AVATA_TYPE costumeType;
    public string assetBundleName;
    public string prefabName;

    public cAvataCostumeInfo()
    {
    }

    protected cAvataCostumeInfo(cAvataCostumeInfo that)
    {
        this.costumeType = that.costumeType;
        this.assetBundleName = that.assetBundleName;
        this.prefabName = that.prefabName;
    }

    public virtual cAvataCostumeInfo Clone()
    {
        return new cAvataCostumeInfo(this);
    }
}
