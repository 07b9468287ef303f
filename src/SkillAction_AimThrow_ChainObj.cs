/*
 * Fires a chained stray-bullet object when the skill runs, then ends the state at once. Only
 * manual, auto and test runs fire; a receiver only ends. _Fire builds fire data for the owner's
 * shooter, fires it through the network call and, when the result is a FireChainStrayBulletSkill,
 * hands that object the owner, target type, three status-effect slots and damage slot. It then
 * registers the object as a smart object.
 */
using UnityEngine;

public class SkillAction_AimThrow_ChainObj : SkillControllerBase 
{	
	public string chainObjectName;
	
	public MAFIA.SKILL_SE_SLOT_NUM SESlot01;	
	public MAFIA.SKILL_SE_SLOT_NUM SESlot02;	
	public MAFIA.SKILL_SE_SLOT_NUM SESlot03;			
	
	public MAFIA.SKILL_DAMAGE_SLOT_NUM damageSlot;
	
	public MAFIA.SKILL_TARGET_TYPE seTarget = MAFIA.SKILL_TARGET_TYPE.SELECTED_TARGET;
	
	/// <summary>
	/// The state ends right after firing, without waiting for the bullet. The bullet keeps its own
	/// reference to OwnerBehaviour.
	/// </summary>
	protected override void _RunManual() 
	{
		_Fire();
		_End();
	}
	
	protected override void _RunAuto() 
	{
		_Fire();
		_End();
	}
	
	protected override void _RunReceiver() 
	{
		_End();
	}
	
	protected override void _RunTest() 
	{
		_Fire();
		_End();
	}
	
	void _Fire()
	{
		ShooterBase shooter = BattleObject.GetShooterBase(OwnerBehaviour.OwnerObj);
		BP_FIRE_CHAIN_OBJECT targetData = FireChainStrayBullet.MakeTargetData(shooter);
		
        targetData.strayBulletPrefabName = chainObjectName;
		
		
		FireChainStrayBulletSkill createBullet = targetData.FireNet() as FireChainStrayBulletSkill;
		
		// The method stops here if the fired object is not a FireChainStrayBulletSkill; the caller
		// still runs _End afterwards.
		if ( createBullet == null )
		{				
			return;
		}

		createBullet.IdSet.playerId = OwnerBehaviour.OwnerUnit.player.playerInfo.playerData.player_id;
		// The ids are set before registration, and afterwards they are copied back into the fire
		// data.
		createBullet.IdSet.type = SMARTOBJECT_CREATETYPE.USER;				
		
		createBullet.OwnerBehaviour = OwnerBehaviour;
		createBullet.targetType = seTarget;
		
		createBullet.SESlotNum01 = SESlot01;
		createBullet.SESlotNum02 = SESlot02;
		createBullet.SESlotNum03 = SESlot03;
		createBullet.damageSlotNum = damageSlot;		
		
		createBullet.RegistBattleSmartObjectBase();

		targetData.smartObjectID = createBullet.IdSet;
	}
	
	void _End()
	{
		EndState(null);
	}
}
