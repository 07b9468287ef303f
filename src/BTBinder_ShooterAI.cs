using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Binds a shooter AI's behaviour tree to the skills it may use. The tree picks a skill by index:
/// the shooter's own skills and those of its attached gun, in button position order.
/// </summary>
public class BTBinder_ShooterAI
{
	ShooterAI _ai;
	GunBase _gun;
	List<mfSkillBase> _skills = new List<mfSkillBase>();

	public int selectedSkillIndex { get; set; }

	public void InitAssets(ShooterAI ai)
	{
		_ai = ai;
		_gun = null;
		_skills.Clear();
		selectedSkillIndex = 0;
	}

	/// <summary>
	/// Null when the index has no skill.
	/// </summary>
	public mfSkillBase GetSkill(int index)
	{
		if (index < 0 || index >= _skills.Count)
		{
			return null;
		}
		return _skills[index];
	}

	public void ResetSkillData(MAFIA.Player player)
	{
		_skills.Clear();

		if (player == null || player.skillManager == null || _ai == null)
		{
			return;
		}

		ShooterBase shooter = _ai.OwnerUnit as ShooterBase;

		foreach (mfSkillBase skill in player.skillManager.GetAllSkills())
		{
			BattleObject owner = skill.OwnerSEHolder.OwnerBattleObject;
			GunBase ownerGun = owner as GunBase;
			if (ownerGun != null ? (ownerGun.Owner == shooter && ownerGun == _gun) : owner == shooter)
			{
				_skills.Add(skill);
			}
		}

		_skills = _skills.OrderBy(x => x.skillData.BTNPosition).ToList();
	}

	/// <summary>
	/// The gun's skills take the place of the previous gun's.
	/// </summary>
	public void AttachGunAIData(GunBase gun)
	{
		_gun = gun;

		if (_ai != null && _ai.OwnerUnit != null)
		{
			ResetSkillData(_ai.OwnerUnit.player);
		}
	}
}
