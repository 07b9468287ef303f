/*
 * Refills the owner gun's magazine with the CRI_3MULTIPE bullet type and refreshes the bullet
 * gauge on the controlling client. Manual, auto and receiver runs share the same steps and end
 * immediately.
 */
using UnityEngine;

using MafiaPacket;

using CodeStage.AntiCheat.ObscuredTypes;


public class SkillAction_CriticalBullet_3th : SkillControllerBase
{
	GunBase myGun;
	
	protected override void _RunManual() 
	{
		_SetPaketData();
		_SetTarget();
	
		ReloadMagazine();
		
		_End();
	}
	
	protected override void _RunAuto() 
	{
		_SetPaketData();
		_SetTarget();

		ReloadMagazine();
		
		_End();
	}
	
	protected override void _RunReceiver() 
	{
		_SetPaketData();
		_SetTarget();
		
		ReloadMagazine();
		
		_End();
	}
	
	void _SetTarget()
	{		
		myGun = BattleObject.GetGun(OwnerBehaviour.OwnerObj);		
	}
	
	void ReloadMagazine()
	{
		// A plain ChangeMagazine runs first, then a second call with the CRI_3MULTIPE type.
		myGun.magazine.ChangeMagazine();
		myGun.magazine.ChangeMagazine(MAGAZINE_CHANGE_BULLET_TYPE.CRI_3MULTIPE);
		
		if( myGun.Owner.player.playerInfo.playerData.controlledTarget == true )
		{
			Singleton.Singleton<GameManager>.Instance.inGameUI.fireUI.bulletManager.UpdateGauge(myGun);
			Singleton.Singleton<GameManager>.Instance.inGameUI.fireUI.bulletManager.PlayBeatAnimation();				
		}			
	}
	
	void _End()
	{
		EndState(null);
	}
}
