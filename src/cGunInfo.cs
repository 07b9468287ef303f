/*
 * Describes one gun: asset names, ID, level, unlock and table IDs, a slot, a cGunStat, int-keyed
 * skills and cGunAIInfo tuning. Clone uses the protected copy constructor, which copies plain
 * values and gives the copy its own stat, skills and AI info through their Clone methods.
 */
using System.Collections.Generic;

public class cGunInfo
{
    public string gunPrefab_assetBundleName;
    public string gunPrefab;

    public uint ID;
    public string category;
    public string Icon;
    public uint Level;
    public uint UnlockLeague;
    public uint Company_TGunCompany_ID;
    public uint Rarity_TGunRarity_ID;
    public GunSlot slot = GunSlot.Slot1;	// 라오니스 갑옷 처럼 슬로트마다 정보가 필요한 부분 때문

    public cGunStat stat;

    public System.Collections.Generic.Dictionary<int, cSkillInfo> skills;

    public cGunAIInfo gunAI = new cGunAIInfo();

    public string SwapBTName_AssetBundleName;
    public string SwapBTName;

    public cGunInfo()
    {
    }

    protected cGunInfo(cGunInfo that)
    {
        this.gunPrefab_assetBundleName = that.gunPrefab_assetBundleName;
        this.gunPrefab = that.gunPrefab;

        this.ID = that.ID;
        this.category = that.category;
        this.Icon = that.Icon;
        this.Level = that.Level;
        this.UnlockLeague = that.UnlockLeague;
        this.Company_TGunCompany_ID = that.Company_TGunCompany_ID;
        this.Rarity_TGunRarity_ID = that.Rarity_TGunRarity_ID;
        this.slot = that.slot;
        // A null stat stays null in the copy instead of throwing.
        if (that.stat != null)
        {
            this.stat = that.stat.Clone();
        }

        // This is always a new map, so a source with null skills yields an empty, non-null one.
        // Each value must be non-null, because Clone is called on it.
        this.skills = new System.Collections.Generic.Dictionary<int, cSkillInfo>();

        if (that.skills != null)
        {
            foreach (KeyValuePair<int, cSkillInfo> kv in that.skills)
            {
                this.skills.Add(kv.Key, kv.Value.Clone());
            }
        }

        // There is no null check here, unlike for stat, so the source's gunAI must be set. The
        // field initializer ensures this unless gunAI was later assigned null.
        this.gunAI = that.gunAI.Clone();

        this.SwapBTName_AssetBundleName = that.SwapBTName_AssetBundleName;
        this.SwapBTName = that.SwapBTName;
    }

    public virtual cGunInfo Clone()
    {
        return new cGunInfo(this);
    }
}
