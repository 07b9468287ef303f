/*
 * Fills skill widgets from the master skill table. Every widget is optional and null-checked.
 * UpdateGunSkill shows one skill's icon, name, description, passive text and tier.
 * UpdateSKillChange shows a new gun's skill icon, name and level next to the old gun's skill
 * level.
 */
using UnityEngine;

public class GunSkillUI : MonoBehaviour 
{
    public UITexture textureSkillIcon;

    public UILabel labelSkillName;
    public UILabel labelSkillDesc;

    public UILabel labelSkillLevelOld;
    public UILabel labelSkillLevel;

    public UILabel labelPassive;

    public SpriteGrade skillTier;

    public void UpdateGunSkill(uint skillID) 
    {
        MasterData.MasterSkill masterSkill = MasterTable.Instance.GetMasterSkill(skillID);
        // An unknown skill ID returns early and leaves every widget showing its previous values.
        if (masterSkill == null)
        {
            return;
        }
        if (textureSkillIcon != null)
            textureSkillIcon.mainTexture = ResourceManager.Instance.LoadAsset<Texture>(masterSkill.Icon_AssetBundleName, masterSkill.Icon, LoadedAssetType.Unknown);
        if (labelSkillName != null)
            labelSkillName.text = Localization.Get(masterSkill.LocalName);
        // The description and passive text are shown as stored, without a Localization lookup,
        // unlike the name.
        if (labelSkillDesc != null)
            labelSkillDesc.text = masterSkill.SkillDesc;
        if (labelPassive != null)
            labelPassive.text = masterSkill.PassiveDesc;
        if (skillTier != null)
            skillTier.SetGrade(masterSkill.Tier);
    }

    /// <summary>
    /// Either gun may be null; the matching half is then skipped and its labels keep their old
    /// text.
    /// </summary>
    public void UpdateSKillChange(MasterData.MasterGunInfo gunInfo, MasterData.MasterGunInfo oldGun)
    {
        if (gunInfo != null)
        {
            MasterData.MasterSkill masterSkill = MasterTable.Instance.GetMasterSkill(gunInfo.SkillID_TSkill_ID);
            if (masterSkill != null)
            {
                if (textureSkillIcon != null)
                    textureSkillIcon.mainTexture = ResourceManager.Instance.LoadAsset<Texture>(masterSkill.Icon_AssetBundleName, masterSkill.Icon, LoadedAssetType.Unknown);
                if (labelSkillName != null)
                    labelSkillName.text = Localization.Get(masterSkill.LocalName);
                // "Code_Level" is formatted with the new skill's Level; the old gun's level goes
                // to labelSkillLevelOld below.
                if (labelSkillLevel != null)
                    labelSkillLevel.text = Localization.Format("Code_Level", masterSkill.Level);
            }
        }

        if (oldGun != null)
        {
            MasterData.MasterSkill masterSkill = MasterTable.Instance.GetMasterSkill(oldGun.SkillID_TSkill_ID);
            if (masterSkill != null)
                if (labelSkillLevelOld != null)
                    labelSkillLevelOld.text = Localization.Format("Code_Level", masterSkill.Level);
        }
    }
}
