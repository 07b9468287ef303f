/*
 * Refills the owner gun's magazine with a temporarily raised critical-bullet chance, then
 * refreshes the bullet gauge for the local player. Manual, auto and receiver runs all do the same
 * steps and end immediately.
 */
using UnityEngine;

using MafiaPacket;

using CodeStage.AntiCheat.ObscuredTypes;

public class SkillAction_CriticalBullet : SkillControllerBase
{
	GunBase myGun;
	
	//	추가 크리율
	public float addCriRatio = 1.0f;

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
	
	/// <summary>
	/// The bonus applies only for the length of ChangeMagazine. Example: odds 0.2 with addCriRatio
	/// 1.0 becomes 1.2 for the refill and goes back to 0.2 afterwards. myGun must have been set by
	/// _SetTarget, because it is used without a check.
	/// </summary>
	void ReloadMagazine()
	{
		myGun.gunData.add_criBulletOdds += addCriRatio;
		
		myGun.magazine.ChangeMagazine();
		
		myGun.gunData.add_criBulletOdds -= addCriRatio;
		
		// Only the controlling client's gauge is updated and animated.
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
