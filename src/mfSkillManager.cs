using UnityEngine;
using System.Collections.Generic;
using MAFIA;
using Singleton;

/// <summary>
/// A player's skills in one battle, keyed by unit, gun and skill id. Skill holders register their
/// skills here; network packets and AI actions look them up by key.
/// </summary>
public class mfSkillManager : MonoBehaviour
{
	public SKILL_CONTROLLER_TYPE controllerType = SKILL_CONTROLLER_TYPE.NONE;

	public Dictionary<mfSkillKeyId, mfSkillBase> nowSkills = new Dictionary<mfSkillKeyId, mfSkillBase>();

	Player _ownerPlayer;

	Player OwnerPlayer
	{
		get
		{
			if (_ownerPlayer == null)
			{
				_ownerPlayer = GetComponentInParent<Player>();
			}
			return _ownerPlayer;
		}
	}

	public void AddSkill(mfSkillBase skill)
	{
		nowSkills[skill.skillKeyId] = skill;
	}

	public mfSkillBase GetSkill(mfSkillKeyId keyId)
	{
		mfSkillBase skill;
		if (nowSkills.TryGetValue(keyId, out skill))
		{
			return skill;
		}
		return null;
	}

	/// <summary>
	/// The first skill with this id that is active in the battle, or null.
	/// </summary>
	public mfSkillBase GetActivatedSkill(uint skillId)
	{
		foreach (KeyValuePair<mfSkillKeyId, mfSkillBase> pair in nowSkills)
		{
			if (pair.Value != null && pair.Value.skillData.skillId == skillId && pair.Value.gameObject.activeInHierarchy)
			{
				return pair.Value;
			}
		}
		return null;
	}

	public mfSkillBase[] GetSkills(uint groupId)
	{
		return _FindSkills(x => x.skillData.skillGroupID == groupId);
	}

	public mfSkillBase[] GetAllSkills()
	{
		return _FindSkills(x => true);
	}

	public mfSkillBase[] GetSkillsBySkillType(uint skillType)
	{
		return _FindSkills(x => x.skillData.skillTypeID == skillType);
	}

	mfSkillBase[] _FindSkills(System.Predicate<mfSkillBase> match)
	{
		List<mfSkillBase> found = new List<mfSkillBase>();
		foreach (KeyValuePair<mfSkillKeyId, mfSkillBase> pair in nowSkills)
		{
			if (pair.Value != null && match(pair.Value))
			{
				found.Add(pair.Value);
			}
		}
		return found.ToArray();
	}

	/// <summary>
	/// The client that sends a player's actions runs its skills: by hand for a user, by the AI
	/// otherwise. Other clients only replay what they receive.
	/// </summary>
	public void OnInitBattle()
	{
		if (OwnerPlayer == null || Singleton<BattlePlayerManager>.Instance.NeedSendNet(OwnerPlayer) == false)
		{
			controllerType = SKILL_CONTROLLER_TYPE.RECEIVER;
		}
		else if (Singleton<NorveTorSkillTest>.Instance.TestSkill)
		{
			controllerType = SKILL_CONTROLLER_TYPE.TEST;
		}
		else if (OwnerPlayer.playerInfo.playerData.userType == BATTLE_USER_TYPE.USER)
		{
			controllerType = SKILL_CONTROLLER_TYPE.MANUAL;
		}
		else
		{
			controllerType = SKILL_CONTROLLER_TYPE.AUTO;
		}
	}

	/// <summary>
	/// Prepares and starts every skill, shows its button, then hands the skills to the units' AI.
	/// </summary>
	public void OnStartBattle()
	{
		foreach (mfSkillBase skill in GetAllSkills())
		{
			skill.PrepareSkill();
			skill.OnStartBattle();
			skill.EnableSkill(true);
		}

		if (OwnerPlayer != null)
		{
			for (int i = 0; i < OwnerPlayer.unitList.Count; ++i)
			{
				if (OwnerPlayer.unitList[i] != null && OwnerPlayer.unitList[i].AI != null)
				{
					OwnerPlayer.unitList[i].AI.UpdataBTreeBinder();
				}
			}
		}
	}

	/// <summary>
	/// Units get their server ids after their skills were made, so every key is built again.
	/// </summary>
	public void RebindSkillId()
	{
		List<mfSkillBase> skills = new List<mfSkillBase>(nowSkills.Values);
		nowSkills.Clear();

		for (int i = 0; i < skills.Count; ++i)
		{
			if (skills[i] != null)
			{
				skills[i].SetKeyId();
				AddSkill(skills[i]);
			}
		}
	}

	/// <summary>
	/// Starts the skill on the network and locally, as an input controller does.
	/// </summary>
	public void UseSkill_Net(mfSkillKeyId keyId)
	{
		mfSkillBase skill = GetSkill(keyId);
		if (skill == null)
		{
			return;
		}

		skill.StartSkill_Net();
		SkillCommandEx.cmd_Skill_DoSkill(skill);
	}
}
