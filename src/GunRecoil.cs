/*
 * MonoBehaviour that owns one recoil behaviour and passes Unity's Update and LateUpdate and every
 * recoil query on to it. While no behaviour exists, it returns zero or default values.
 * SetRecoilParam picks the behaviour from the owner player's data, then binds it to the gun and
 * hands it the gun stat. _CreateRecoilBehaviour is virtual so subclasses can choose a different
 * user variant. UpdateCarmeraRecoil separately sends the current gun stat's camera animation
 * values to the camera manager.
 */
using UnityEngine;

public class GunRecoil : MonoBehaviour
{
	protected GunRecoilBehaviourBase	recoilBehaviour;

	public float						CameraFollowingRatio
	{
		get
		{
			if( recoilBehaviour != null )
			{
				return ( float ) recoilBehaviour.gunStat.cameraFollowingRatio;
			}
			
			return 0f;
		}
	}

	public Vector2						CurAimPosition
	{
		get
		{
			if( recoilBehaviour != null )
			{
				return recoilBehaviour.CurAimPosition;
			}
			
			return Vector2.zero;
		}
	}


	public void InitRecoil()
	{
		_InitRecoil();
	}


	/// <summary>
	/// Uses AI_NORMAL_RECOIL when ai is true and USER_NORMAL_RECOIL otherwise; RadiusGunRecoil
	/// overrides only the user case.
	/// </summary>
	protected virtual void _CreateRecoilBehaviour(bool ai)
	{
		if (ai) {
			recoilBehaviour = GunRecoilBehaviourBase.CreateGunRecoilBehaviour (RECOIL_BEHAVIOUR_TYPE.AI_NORMAL_RECOIL);
		}
		else {
			recoilBehaviour = GunRecoilBehaviourBase.CreateGunRecoilBehaviour (RECOIL_BEHAVIOUR_TYPE.USER_NORMAL_RECOIL);
		}
	}

	public float GetCurAimRadius()
	{
		if( recoilBehaviour != null )
		{
			return recoilBehaviour.GetCurAimRadius();
		}
		
		return 0f;
	}

	public void SetRecoilParam( GunBase gun, cGunStat gunStatData )
	{

		// For controlled targets, the battle object type decides: a DRIVER gets the AI behaviour
		// and anything else gets the user behaviour.
		if (gun.Owner.player.playerInfo.playerData.controlledTarget) { //탑승물은 Gun에 Ai스크립트가 붙어있어서 탐색이 불가능하다.
			if (gun.Owner.GetBattleObjectType() == MAFIA.BATTLE_OBJECT_TYPE.DRIVER)
			{
				_CreateRecoilBehaviour (true);
			}
			else {
				_CreateRecoilBehaviour (false);
			}
		} else {
			// Outside a controlled target, both USER and AI user types get the AI behaviour. Any
			// other user type creates nothing, so a behaviour from an earlier call is kept.
			if (gun.Owner.player.playerInfo.playerData.userType == MAFIA.BATTLE_USER_TYPE.USER) {
				_CreateRecoilBehaviour (true);	//유저도 AI로 처리한다
			}
			else if (gun.Owner.player.playerInfo.playerData.userType == MAFIA.BATTLE_USER_TYPE.AI ) {
				_CreateRecoilBehaviour (true);
			}
		}

		if( recoilBehaviour != null ) {
			recoilBehaviour.SetOwnerGun( gun );
			recoilBehaviour.SetRecoilParam( gunStatData );
		}
	}

	public Vector3 GetRecoilRotation()
	{
		if( recoilBehaviour != null ) {
			return recoilBehaviour.GetRecoilRotation();
		}		
		
		return Vector3.zero;
	}
	
	public Ray GetRecoilRay()
	{
		if( recoilBehaviour != null ) {
			return recoilBehaviour.GetRecoilRay();
		}
		return new Ray();
	}

	public void EnableDetrigger( bool enable )
	{
		if( recoilBehaviour != null ) {
			recoilBehaviour.EnableDetrigger( enable );
		}
	}

	public void IncreseRecoil()
	{
		if( recoilBehaviour != null ) {
			recoilBehaviour.IncreseRecoil();
		}
	}	

	public void Update()
	{
		if( recoilBehaviour != null ) {
			recoilBehaviour.Update();
		}
	}
	
	public void LateUpdate()
	{
		if( recoilBehaviour != null ) {
			recoilBehaviour.LateUpdate();
		}
	}	

	private void _InitRecoil()
	{
		if( recoilBehaviour != null ) {
			recoilBehaviour.InitRecoil();
		}
	}

	public void ResetRecoil()
	{
		if( recoilBehaviour != null ) {
			recoilBehaviour.ResetRecoil();
		}
	}

	public void UpdateRecoil()
	{
		if( recoilBehaviour != null ) {
			recoilBehaviour.UpdateRecoil();
		}
	}

	public void UpdateCarmeraRecoil(GunBase gun)
	{
		if (gun != null) {
			// The values are read from the gun's current stat at call time, so a stat change takes
			// effect on the next call.
			Singleton<GameManager>.Instance.cameraManager.SetFireAnimParam( 
			                                                               (float)gun.gunData.NowGunStat.rotationX, (float)gun.gunData.NowGunStat.rotationZ, 
			                                                               (float)gun.gunData.NowGunStat.movementX, (float)gun.gunData.NowGunStat.movementY, (float)gun.gunData.NowGunStat.movementZ, 
			                                                               (float)gun.gunData.NowGunStat.amplitudeX, (float)gun.gunData.NowGunStat.amplitudeZ, 
			                                                               (float)gun.gunData.NowGunStat.decrementRotation, (float)gun.gunData.NowGunStat.decrementPosition );
		}
	}
}
