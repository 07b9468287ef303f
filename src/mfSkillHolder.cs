using UnityEngine;
using System.Collections.Generic;
using Singleton;

/// <summary>
/// Holds the skills of one battle object (a unit or a gun) as children, next to its status-effect
/// holder. Like that holder it starts hidden, so a skill starts listening only when the holder is
/// shown for the battle.
/// </summary>
public class mfSkillHolder : MonoBehaviour
{
	public MAFIA.Player OwnerPlayer;
	public mfStatusEffectHolder SEHolder;
	public List<mfSkillBase> skills = new List<mfSkillBase>();

	void Awake()
	{
		gameObject.SetActive(false);
	}

	public void SetActive(bool value)
	{
		gameObject.SetActive(value);
	}

	/// <summary>
	/// Builds a skill from the skill base prefab and registers it with the owner player's skill
	/// manager. A skill id this holder already has is not added again.
	/// </summary>
	public void AddSkill(cSkillInfo info)
	{
		if (info == null || skills.Exists(x => x.skillData.skillId == info.skillId))
		{
			return;
		}

		mfSkillBase skill = Singleton<ItemManager>.Instance.CreateSkillBase();
		if (skill == null)
		{
			return;
		}

		skill.transform.parent = transform;
		skill.skillData = info.Clone();
		skill.OwnerSkillHolder = this;
		skill.OwnerSEHolder = SEHolder;
		skill.name = string.Format("Skill_{0}", info.skillId);

		// InitSkillBtn makes the skill's own commander, which InitData then moves.
		skill.InitSkillBehaviour();
		skill.InitSkillBtn();
		skill.InitData();
		skill.SetKeyId();

		skills.Add(skill);
		OwnerPlayer.skillManager.AddSkill(skill);
	}

	/// <summary>
	/// Debug path of NorveTorSkillTest: the gun gets the test skill instead of its own.
	/// </summary>
	public void TestCreateGunSkill()
	{
		AddSkill(BattleDataConvertor.TocSkillInfo((uint)Singleton<NorveTorSkillTest>.Instance.TestShooterSkillId));
	}

	public void CancleAll()
	{
		for (int i = 0; i < skills.Count; ++i)
		{
			if (skills[i] != null)
			{
				skills[i].CancleSkill();
			}
		}
	}
}
