/*
 * Fills a character summary panel with the name, total HP, armor and HP regen, and the icon and
 * name of the first special skill.
 */
using Singleton;

public class CharacterStateUI : UnityEngine.MonoBehaviour
{
	public UILabel nameLabel;

	public UILabel hpLabel;

	public UILabel armorLabel;

	public UILabel hpRegenLabel;

	public UITexture skillTexture;

	public UILabel skillName;

	public void Init(MasterData.WASObject_CharacterInfo info)
	{
		this.nameLabel.text = info.Master.Local_Name;
		// Each stat is the sum of the base stats and the member, talent and family bonuses. For
		// example, 1000 + 200 + 50 + 0 HP shows as 1,250 with group separators, while armor and
		// regen use plain ToString.
		this.hpLabel.text = (info.character_stats.hp + info.member_bonus_stats.hp + info.talent_bonus_stats.hp + info.family_bonus_stats.hp).ToString("N0");
		this.armorLabel.text = (info.character_stats.armor + info.member_bonus_stats.armor + info.talent_bonus_stats.armor + info.family_bonus_stats.armor).ToString();
		this.hpRegenLabel.text = (info.character_stats.hp_regen + info.member_bonus_stats.hp_regen + info.talent_bonus_stats.hp_regen + info.family_bonus_stats.hp_regen).ToString();
		uint[] specialSkillList = info.Master.GetSpecialSkillList();
		// Only the first special skill is shown. With no skills, or no master entry for the id,
		// the skill texture and name keep what they held.
		if (0 < specialSkillList.Length)
		{
			MasterData.MasterSkill masterSkill = MasterTable.Instance.GetMasterSkill(specialSkillList[0]);
			if (masterSkill != null)
			{
				this.skillTexture.mainTexture = Singleton<ResourceManager>.Instance.LoadAsset<UnityEngine.Texture>(masterSkill.Icon_AssetBundleName, masterSkill.Icon, LoadedAssetType.GameObject);
				this.skillName.text = Localization.Get(masterSkill.LocalName);
			}
		}
	}
}
