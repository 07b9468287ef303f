/*
 * Fills a car status panel from one car info record: the car name, three stat totals, and the icon
 * and localized name of the car's first special skill.
 */
using UnityEngine;

public class CarStateUI : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel hpLabel;
	public UILabel armorLabel;
	public UILabel mobilityLabel;

	public UITexture skillTexture = null;
	public UILabel skillName = null;

	public void Init(MasterData.WAS_CarInfo info)
	{
		nameLabel.text = info.MasterCar.GetCarName();

		// Each displayed stat is the base car value plus the member, talent and family bonuses,
		// summed the same way for hp, armor and mobility.
		float hp = info.car_stats.hp + info.member_bonus_stats.hp + info.talent_bonus_stats.hp + info.family_bonus_stats.hp;
		hpLabel.text = hp.ToString("N0");
		armorLabel.text = (info.car_stats.armor + info.member_bonus_stats.armor + info.talent_bonus_stats.armor + info.family_bonus_stats.armor).ToString();
		float mobility = info.car_stats.mobility + info.member_bonus_stats.mobility + info.talent_bonus_stats.mobility + info.family_bonus_stats.mobility;
		// Mobility is shown scaled by 100 and formatted with no decimals, so a total of 1.25
		// displays as "125".
		mobilityLabel.text = (mobility * 100.0f).ToString("N0");

		// 스킬 아이콘
		uint[] skillIds = info.MasterCar.GetSpecialSkillList();
		// Only the first skill id is used; if the list is empty or no master skill matches it, the
		// skill texture and name keep whatever they showed before.
		if (0 < skillIds.Length)
		{
			MasterData.MasterSkill masterSkill = MasterTable.Instance.GetMasterSkill(skillIds[0]);
			if (masterSkill != null)
			{
				skillTexture.mainTexture = ResourceManager.Instance.LoadAsset<Texture>(masterSkill.Icon_AssetBundleName, masterSkill.Icon ,LoadedAssetType.UIAtlas);
				skillName.text = Localization.Get(masterSkill.LocalName);
			}
		}
	}
}
