/*
 * Passes a gun's skill ID to GunSkillUI and its tier to GunSkillTier; guns with only master data
 * always show tier 1.
 */
using UnityEngine;

public class GunSkillDetailInfo : MonoBehaviour 
{
    public GunSkillUI skillUI;
    public GunSkillTier skillTier;

    public void UpdateGunSkill(MasterData.WAS_GunInfo wasGun)
    {
        skillUI.UpdateGunSkill(wasGun.MasterGun.SkillID_TSkill_ID);
        skillTier.UpdateSkillTier(wasGun.gun_tier);
    }

    public void UpdateGunSkill(MasterData.MasterGunInfo masterGun)
    {
        skillUI.UpdateGunSkill(masterGun.SkillID_TSkill_ID);
        skillTier.UpdateSkillTier(1);
    }
}
