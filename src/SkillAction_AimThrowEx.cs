/*
 * Handles the explosion of an aimed throw by sending separate damage and status-effect packets for
 * the units the explosion hits. _OnExplosion first loads the hit units into the shared
 * packetData.targets list, with gun id 0. It then filters the units once by damageTarget and once
 * by seTarget, and passes each set to its sender. Each sender asks a per-unit builder for one
 * SkillTarget per qualifying _SEIds entry and sends the whole list in one SendSkillFire call. The
 * target list is cleared again after the follow-up objects have run.
 */
using UnityEngine;

using MafiaPacket;
using System.Collections.Generic;

/// <summary>
/// Adds separate target filters for damage and for status effects on top of the base aimed throw,
/// plus a choice of gun id for status-effect entries.
/// </summary>
public class SkillAction_AimThrowEx : SkillAction_AimThrow
{		
	/// <summary>
	/// Only SELECTED_GUN changes anything: status-effect entries for shooter units then carry the
	/// id of that unit's selected gun.
	/// </summary>
	public MAFIA.SKILL_TARGET_GUN_TYPE seGunTarget;
	public MAFIA.SKILL_TARGET_TYPE seTarget = MAFIA.SKILL_TARGET_TYPE.SELECTED_TARGET;	
	public MAFIA.SKILL_TARGET_TYPE damageTarget = MAFIA.SKILL_TARGET_TYPE.SELECTED_TARGET;
	

	/// <summary>
	/// Overrides the base explosion handler. The follow-up objects run and the target list is
	/// cleared even when no units were hit.
	/// </summary>
	protected override void _OnExplosion(SkillProjectile projectile)
	{
		Unit[] targetUnits = _GetExplosionTargets(projectile);
		
		
		if( targetUnits != null )
		{ 
			// The list is refilled from scratch so the follow-up objects see only this explosion's
			// units. It is cleared again at the end, so the ids stay in the list only while
			// _RunAfterObjs runs.
			packetData.targets.Clear();
			for(int i = 0; i< targetUnits.Length; i++)
			{		
				SkillTargetInfo st = new SkillTargetInfo();
				
				st.unitId = targetUnits[i].unitBaseInfo.nUnitId;
				st.gunId = 0;
				
				packetData.targets.Add(st);
			}
				
			
			// Damage and status effects go out as two separate packets, each for its own filtered
			// subset of the same hit units.
			_SendDamage(Unit.FilterUnit(targetUnits, damageTarget));
			_SendSE(Unit.FilterUnit(targetUnits, seTarget));		
		}
					
		_RunAfterObjs();
		
		packetData.targets.Clear();
	}


	/// <summary>
	/// Builds one entry per _SEIds slot whose SEId is positive; slots with zero or negative SEId
	/// are skipped. Damage id is 0 and the ratio is 1, so these entries carry only the status
	/// effect.
	/// </summary>
	List<SkillTarget> _GetSETarget(Unit unit)
	{
		List<SkillTarget> ret = new List<SkillTarget>();
		for( int j = 0; j < _SEIds.Count; j++ )
		{
			if ( _SEIds[j].SEId > 0 )
			{
				SkillTarget data = new SkillTarget();
				
				data.player_id_ = unit.player.playerInfo.playerData.player_id;			
				data.unit_id_ = unit.unitBaseInfo.nUnitId;
				data.skill_id_ = (int)OwnerBehaviour.OwnerSkill.skillData.skillId;
				
				// The cast below relies on the SHOOTER type check that comes before it.
				if ( seGunTarget == MAFIA.SKILL_TARGET_GUN_TYPE.SELECTED_GUN && unit.GetBattleObjectType() == MAFIA.BATTLE_OBJECT_TYPE.SHOOTER)
				{
					ShooterBase shooker = unit as ShooterBase;					
					data.gun_id_ = (int)shooker.gunManager.selectedGun.gunInfo.ID;
				}
				else
				{
					data.gun_id_ = 0;
				}
				
				
				data.nDamageId_ = 0;				
				data.fDamage_Percent_ = 1f;				
								
				data.nSeid_ = _SEIds[j].SEId;
						
				ret.Add(data);
			}
		}	
		
		return ret;
	}


	/// <summary>
	/// Sends the status-effect fire packet. Example: with 4 filtered units and 2 slots that have a
	/// positive SEId, the list holds 8 entries and unit_count_ is 8. The gun id stays 0 unless the
	/// skill's owner object is a gun.
	/// </summary>
	void _SendSE(Unit[] targetUnits)
	{		
		if ( targetUnits == null ) return;
		
		Unit owner = BattleObject.GetUnit(OwnerBehaviour.OwnerObj);
		
		int gunID = 0;
		
		if ( OwnerBehaviour.OwnerObj.GetBattleObjectType() == MAFIA.BATTLE_OBJECT_TYPE.GUN)
		{
			GunBase ownercominggun = BattleObject.GetGun(OwnerBehaviour.OwnerObj);

			if ( ownercominggun != null ) 
				gunID = (int)ownercominggun.gunInfo.ID;
		}
		
				
		SkillTargetInfos list = new SkillTargetInfos();
				
		list.SkillTarget_list = new List<SkillTarget>();
						
		for(int i = 0; i < targetUnits.Length; i++ )
		{
			list.SkillTarget_list.AddRange(_GetSETarget(targetUnits[i]));			
		}
		
		list.unit_count_ = list.SkillTarget_list.Count;
		
		Singleton.Singleton<BattleServerClient>.Instance.sendPacketHandler.SendSkillFire(owner.player.playerInfo.playerData.player_id
			,owner.unitBaseInfo.nUnitId
			,gunID,(int)OwnerBehaviour.OwnerSkill.skillData.skillId
			,0
			,list);
    }


	/// <summary>
	/// Builds the damage counterpart of _GetSETarget. An entry is made only for slots whose
	/// damageId is positive, with that slot's damageRatio, SE id 0 and gun id 0.
	/// </summary>
	List<SkillTarget> _GetDamageTarget(Unit unit)
	{
		List<SkillTarget> ret = new List<SkillTarget>();
				
		for( int j = 0; j < _SEIds.Count; j++ )
		{
			if ( _SEIds[j].damageId > 0 )
			{
				SkillTarget data = new SkillTarget();
				
				data.player_id_ = unit.player.playerInfo.playerData.player_id;			
				data.unit_id_ = unit.unitBaseInfo.nUnitId;
				data.skill_id_ = (int)OwnerBehaviour.OwnerSkill.skillData.skillId;
				data.gun_id_ = 0;
									
				data.nDamageId_ = _SEIds[j].damageId;				
				data.fDamage_Percent_ = _SEIds[j].damageRatio;
									
				data.nSeid_ = 0;			
											
				ret.Add(data);
			}
		}	
		
		return ret;
	}

	/// <summary>
	/// Sends the damage packet in the same shape as _SendSE, built from the damage entries instead
	/// of the status-effect ones.
	/// </summary>
	void _SendDamage(Unit[] targetUnits)
	{
		if ( targetUnits == null ) return;
		
		Unit owner = BattleObject.GetUnit(OwnerBehaviour.OwnerObj);		
		int gunID = 0;
		
		if ( OwnerBehaviour.OwnerObj.GetBattleObjectType() == MAFIA.BATTLE_OBJECT_TYPE.GUN)
		{			
			GunBase ownercominggun = BattleObject.GetGun(OwnerBehaviour.OwnerObj);
			
			if( ownercominggun != null )
				gunID = (int)ownercominggun.gunInfo.ID;
		}
		
		
		SkillTargetInfos list = new SkillTargetInfos();
				
		list.SkillTarget_list = new List<SkillTarget>();
						
		for(int i = 0; i < targetUnits.Length; i++ )
		{
			list.SkillTarget_list.AddRange(_GetDamageTarget(targetUnits[i]));			
		}
		
		float damageRatio = 1.0f;
		
		if ( packetData.variables.ContainsKey(SkillBehaviourPacketPlayer.skillFireDamageRatio) )
		{
			damageRatio = System.Convert.ToSingle(packetData.variables[SkillBehaviourPacketPlayer.skillFireDamageRatio]);
		}
		
		list.unit_count_ = list.SkillTarget_list.Count;
		
		Singleton.Singleton<BattleServerClient>.Instance.sendPacketHandler.SendSkillFire(owner.player.playerInfo.playerData.player_id
			,owner.unitBaseInfo.nUnitId
			,gunID,(int)OwnerBehaviour.OwnerSkill.skillData.skillId
			,0
			,list);
    }	
}
