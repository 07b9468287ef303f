/*
 * Runs the driver ability for a limited time or until the driver's HP runs out. Setup locks
 * cancelling, finds the main driver and hooks its health system, resetting HP to max. Manual and
 * auto runs send an empty relay packet, and RecvPacket starts the driver and a real-time countdown
 * of driverStandTime. _OnEndState unhooks damage, hides the HP bar, sets the driver's HP to 0 and
 * ends the state. A test run only does the setup.
 */
using UnityEngine;
using System.Collections;

using MafiaPacket;

using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

public class SkillAction_DriverStart : SkillControllerBase
{
	public MafiaHpBar hpBar;
	
	public Driver driver;
	
	public float driverStandTime;
	
	HealthSystem driverHealthSystem;
	
	bool end = false;
	
	/// <summary>
	/// driverHP holds max HP at registration; nowDriverHP is the running value that Damaged lowers.
	/// </summary>
	float driverHP;
	float nowDriverHP;
	
	bool registCallback = false;
	
	public GameObject[] runAfterObjects;
	
	DriverSkillButton _driverSkillBtn;
	
	protected override void _RunManual() 
	{
		_SetPaketData();
		end = false;
		_Init();
		_SetDriver();
		_registerCallBacks();		
		_StartDriver_Net();
	}
	
	protected override void _RunAuto() 
	{
		_SetPaketData();
		end = false;
		_Init();
		_SetDriver();		
		_StartDriver_Net();
		_registerCallBacks();
	}
	
	/// <summary>
	/// A receiver hooks damage now but starts the driver only when RecvPacket arrives.
	/// </summary>
	protected override void _RunReceiver() 
	{
		_SetPaketData();
		_Init();
		_SetDriver();
		_registerCallBacks();
		
		SelectReadyState();
	}
	
	protected override void _RunTest() 
	{
		_SetPaketData();
		_Init();
		_SetDriver();
	}
	
	void _OnEndState()
	{		
		if( registCallback == true && driverHealthSystem != null )
		{
			driverHealthSystem.onDamageHpCallback -= Damaged;
		}
		
		if( hpBar != null )
		{
			hpBar.gameObject.SetActive(false);
		}
		
		if( driverHealthSystem != null )
		{
			// Setting HP to 0 is part of every end, whether caused by time running out or by
			// damage.
			driverHealthSystem.currentHP = 0.0f;
		}
		
		EndState(null);
	}
	
	void _Init()
	{
		if( hpBar != null )
		{
			hpBar.gameObject.SetActive(false);			
		}
		
		if( OwnerBehaviour.OwnerSkill.GetSkillIButton != null )
		{
			_driverSkillBtn = OwnerBehaviour.OwnerSkill.GetSkillIButton as DriverSkillButton;
		}
		
		// Matches ReleaseCancle in the driver-end action.
		if( OwnerBehaviour != null )
		{
			OwnerBehaviour.LockCancle();
		}
	}
	
	void _SetDriver()
	{
		Unit target = BattleObject.GetUnit(OwnerBehaviour.OwnerObj);
		
		if( target == null )
		{
			driver = null;
			_OnEndState();
			return;
		}
		
		driver = target.player.GetMainDriver() as Driver;
	
		if( driver == null )
		{
			_OnEndState();
		}
	}	
	
	void _StartDriver_Net()
	{	
		SkillRelayDataInfos sendData = new SkillRelayDataInfos();	
		SendPacket(sendData);
		
	}
	
	public override void RecvPacket (SkillRelayDataInfos data)
	{
		if( driver == null )
		{
			return;
		}
		
		_StartDriver();	
		
		StartCoroutine( _EndCallBack() );
	}

	void _StartDriver()
	{						
		// Only the sending side plays the sound and stands the driver up; receivers skip that
		// input.
		if ( OwnerBehaviour.controllerType != MAFIA.SKILL_CONTROLLER_TYPE.RECEIVER )
		{		
			if ( driver.mafiaAudio != null )
			{
				driver.mafiaAudio.ActionSound();
			}
			else
			{
				MafiaDebug.Debug.Log("Cannot find driver sound!! : at driver.mafiaAudio");
			}
			driver.inputController.UncrouchPressed();		
		}
		
		// The floating HP bar is shown on other players' screens only, following the driver's root
		// bone.
		if( hpBar != null && driver.player.playerInfo.playerData.controlledTarget == false)
		{	
			hpBar.gameObject.SetActive(true);
			hpBar.follow = driver.driverAnimator.rootBone;
		}
		
		_RunAfterObjs();
	}
	
	/// <summary>
	/// Counts down with realtimeSinceStartup, so time scale does not affect it. Example:
	/// driverStandTime 10 sends 10 down to about 0 to the button, one value per frame, then ends.
	/// </summary>
	IEnumerator _EndCallBack()
	{
		float targetTime = Time.realtimeSinceStartup + driverStandTime;
		float remainTime = driverStandTime;
		
		while(targetTime > Time.realtimeSinceStartup)
		{				
			remainTime = targetTime - Time.realtimeSinceStartup;

			if( _driverSkillBtn != null )
			{
				_driverSkillBtn.SetLeftTime(remainTime);
			}
			
			yield return null;
		} 
		
		_OnEndState();
	}
	
	void _registerCallBacks()
	{
		if( driver == null )
		{
			return;
		}
		
		// The health system is cached in the field, and it is taken only when the owner object is
		// not a gun.
		if( driverHealthSystem == null )
		{
			if( OwnerBehaviour.OwnerObj != null && OwnerBehaviour.OwnerObj.GetBattleObjectType() != MAFIA.BATTLE_OBJECT_TYPE.GUN && driver != null )
			{
				driverHealthSystem = driver.health;
			}
		}
		
		if( driverHealthSystem != null )
		{			
			driverHealthSystem.onDamageHpCallback += Damaged;	
			// HP is refilled to max on each registration, and the bar and button are reset to a
			// full ratio of 1.
			driverHealthSystem.currentHP = driverHealthSystem.maxHP;
			
			driverHP = driverHealthSystem.maxHP;
			nowDriverHP = driverHP;
			
			registCallback = true;		
		}
		
		if( hpBar != null )
		{
			hpBar.SetHp(1.0f);
		}
		
		if( _driverSkillBtn != null )
		{
			_driverSkillBtn.SetDriverHP(1.0f);
		}
	}
	
	/// <summary>
	/// Subtracts positive damage from the local count but shows the health system's hpRatio.
	/// Example: with max 100, hits of 30, 30 and 50 leave 70, 40, then -10, which is clamped to 0
	/// and ends the state.
	/// </summary>
	public void Damaged(float damage, float hpRatio)
	{
		if( end == true )
		{
			return;
		}

		if( damage > 0 )
			nowDriverHP -= damage;
		
		if( _driverSkillBtn != null )
		{
			_driverSkillBtn.SetDriverHP(hpRatio);
		}
		
		if( nowDriverHP <= 0.0f )
		{
			nowDriverHP = 0.0f;
			
			_OnEndState();
		}
		
		if( hpBar != null && hpBar.isActiveAndEnabled == true )
		{
			hpBar.SetHp(hpRatio);
		}
	}

	/// <summary>
	/// Starts the SkillStateBase on each listed object; objects without one are skipped.
	/// </summary>
	protected void _RunAfterObjs()
	{
		if( runAfterObjects != null )
		{
			for( int i =0 ; i < runAfterObjects.Length ; i++ )
			{	
				SkillStateBase skillAction = runAfterObjects[i].GetComponent<SkillStateBase>();
				
				if( skillAction != null )
				{
					skillAction.OnStartState();			
				}
			}
		}
	}
}
