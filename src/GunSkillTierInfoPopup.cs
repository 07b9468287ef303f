/*
 * Shows a gun's skill and its three tier descriptions with their unlock levels. OnOpenEnter
 * accepts either a challenge gun record or a boxed uint gun ID. It resolves the master gun, its
 * skill and its tier row, then takes the current tier from the challenge record, from the local
 * user's owned gun, or defaults to Tier1. UpdateGunTier then rebuilds the grid from that tier.
 */
using System.Collections.Generic;

using MafiaDebug;


public class GunSkillTierInfoPopup : PopupBase
{
    public GridBase gridGunSkillTier;

    public UITexture textureSkillIcon;

    public UILabel labelTitle;

    public override void OnOpenEnter(object data, System.Action callback)
    {
        base.OnOpenEnter(data, callback);
       
        // masterGunID keys the tier lookup in both branches, while masterGun is used only for the
        // title skill lookup.
        uint masterGunID = 0;
        MasterData.MasterGunInfo masterGun = null;
        MasterData.WAS_ChallengeGunInfo challengGunInfo = null;
        if (data is MasterData.WAS_ChallengeGunInfo)
        {
            challengGunInfo = data as MasterData.WAS_ChallengeGunInfo;
          
            masterGunID = challengGunInfo.gun_master_id;
            masterGun = challengGunInfo.MasterGun;
        }
        else
        {
            // Any data that is not a challenge gun record must be a boxed uint, because unboxing
            // anything else, even a boxed int, throws InvalidCastException.
            masterGunID = (uint)data;
            masterGun = MasterTable.Instance.GetMasterGunInfo(masterGunID);
            
        }

        MasterData.MasterSkill masterSkill = null;
        if ( masterGun != null )
        {
            masterSkill = MasterTable.Instance.GetMasterSkill(masterGun.SkillID_TSkill_ID);
        }

        labelTitle.text = Localization.Format("Label_Gun_Skill_Tier_Info_Title", Localization.Get(masterSkill.LocalName));
        textureSkillIcon.mainTexture = Singleton.Singleton<ResourceManager>.Instance.LoadAsset<UnityEngine.Texture>(masterSkill.Icon_AssetBundleName, masterSkill.Icon, LoadedAssetType.TEXTURE);

        // Tier 정보를 가져온다
        MasterData.MasterGunTier gunTier = MasterTable.Instance.GetMasterGunTier(masterGunID);
        // Returning here leaves the title and icon set, but the grid is not cleared, since
        // clearing happens only inside UpdateGunTier.
        if (gunTier == null)
        {
            Debug.LogErrorFormat("GunSkillTierInfoPopup - Gun_Tier 테이블에 없는 총기ID 입니다. {0}", masterGunID);
            return;
        }

        // A challenge record carries its own tier, so the local user's guns are looked up only for
        // a plain gun ID.
        if(challengGunInfo != null)
        {
            UpdateGunTier(gunTier, challengGunInfo.GunTier);
        }
        else
        {
            MasterData.WAS_GunInfo gun = Singleton.Singleton<LocalUserData>.Instance.GetGunInfo(masterGunID);
            // A gun the user does not own is shown at Tier1.
            if (gun != null)
            {
                UpdateGunTier(gunTier, gun.GunTier);
            }
            else
            {
                // 없는 타입이라면 그냥 넣어줌
                UpdateGunTier(gunTier, DefsGun.GunSkillTier.Tier1);
            }
        }
        
    }

    /// <summary>
    /// Clears the grid, then builds one cell each for Tier1, Tier2 and Tier3, holding its unlock
    /// level and its skill's tier description key, and adds all three at once.
    /// </summary>
    public void UpdateGunTier(MasterData.MasterGunTier masterGunTier, DefsGun.GunSkillTier tier)
    {
        // Cells are added only at the end, so a missing skill below leaves the grid empty rather
        // than partly filled.
        gridGunSkillTier.ClearChilds();

        List<GunSkillTierCellData> cellDataList = new List<GunSkillTierCellData>();

        GunSkillTierCellData cellData1 = new GunSkillTierCellData();
        // Every cell receives its own fixed tier plus the same current tier of the gun.
        cellData1.SetTier(DefsGun.GunSkillTier.Tier1, tier);
        cellData1.UnlockLevel = masterGunTier.UnlockLevel_Tier1;
        MasterData.MasterSkill tierSkill1 = MasterTable.Instance.GetMasterSkill(masterGunTier.SkillID_Tier1);
        if ( tierSkill1 == null )
        {
            Debug.LogErrorFormat("GunSkillTierInfoPopup - GunTier Skill1 잘못된 스킬ID 입니다. {0}", masterGunTier.SkillID_Tier1);
            return;
        }
        cellData1.LocalKey = tierSkill1.LocalTierDesc;
        cellDataList.Add(cellData1);


        GunSkillTierCellData cellData2 = new GunSkillTierCellData();
        cellData2.SetTier(DefsGun.GunSkillTier.Tier2, tier);
        cellData2.UnlockLevel = masterGunTier.UnlockLevel_Tier2;
        MasterData.MasterSkill tierSkill2 = MasterTable.Instance.GetMasterSkill(masterGunTier.SkillID_Tier2);
        if (tierSkill2 == null)
        {
            Debug.LogErrorFormat("GunSkillTierInfoPopup - GunTier Skill2 잘못된 스킬ID 입니다. {0}", masterGunTier.SkillID_Tier2);
            return;
        }
        cellData2.LocalKey = tierSkill2.LocalTierDesc;
        cellDataList.Add(cellData2);


        GunSkillTierCellData cellData3 = new GunSkillTierCellData();
        cellData3.SetTier(DefsGun.GunSkillTier.Tier3, tier);
        cellData3.UnlockLevel = masterGunTier.UnlockLevel_Tier3;
        MasterData.MasterSkill tierSkill3 = MasterTable.Instance.GetMasterSkill(masterGunTier.SkillID_Tier3);
        if (tierSkill3 == null)
        {
            Debug.LogErrorFormat("GunSkillTierInfoPopup - GunTier Skill3 잘못된 스킬ID 입니다. {0}", masterGunTier.SkillID_Tier3);
            return;
        }
        cellData3.LocalKey = tierSkill3.LocalTierDesc;
        cellDataList.Add(cellData3);

        gridGunSkillTier.AddCells<GunSkillTierCellData>(cellDataList);
    }
}
