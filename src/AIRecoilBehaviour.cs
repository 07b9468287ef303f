/*
 * Aims an AI-controlled gun at its targeter's current target; it uses no screen-space recoil.
 * SetOwnerGun caches the owner's ShooterBaseAI and marks the instance ready. _UpdateAim then
 * smooths the aim toward the target, adds the latest random offset and writes the result to the
 * gun owner's manager. Update and GetRecoilRay both call _UpdateAim, and LateUpdate clears the
 * flag, so between two LateUpdate calls only the first call does the work.
 */
using System;
using UnityEngine;

public class AIRecoilBehaviour : GunRecoilBehaviourBase
{
	private ShooterBaseAI		_ownerShooterBaseAI;

	/// <summary>
	/// Set by _UpdateAim and cleared in LateUpdate, so aim smoothing runs at most once between
	/// LateUpdate calls.
	/// </summary>
	private bool updated = false;
	bool init = false;
	protected Vector3 targetAimDirection = Vector3.one;
	protected Vector3 nowAimDirection = Vector3.one;
	protected Vector3 aimDirectionVelocity = Vector3.zero;

	private Vector3 increseRecoil = Vector3.zero;
	public override void SetOwnerGun( GunBase gun )
	{
		base.SetOwnerGun( gun );

		if (_shooterBase != null) {
			_ownerShooterBaseAI = _shooterBase.AI as ShooterBaseAI;
		}

		init = true;
	}

	public override float GetCurAimRadius()
	{
		return 0f;
	}

	public override void SetRecoilParam( cGunStat gunStatData )
	{
	}

	public override Vector3 GetRecoilRotation()
	{
		return new Vector3(0,0,0);
	}

	public override Ray GetRecoilRay()
	{
		if( _ownerGun != null ) {
			_UpdateAim();

			return new Ray(_ownerGun.gunController.GetNowGunMuzzle().position, _ownerGun.OwnerManager.aimDirection );
		}
		else {
			return new Ray();
		}
	}

	public override void EnableDetrigger( bool enable )
	{
				
	}

	public override void IncreseRecoil()
	{
		// The offset grows as accuracy falls. With accuracy 0.75 it is a random vector up to 0.25
		// × 0.2 = 0.05 long, and it is added on every later aim update until replaced.
		increseRecoil = UnityEngine.Random.insideUnitSphere * (1.0f - _ownerShooterBaseAI.shooterBaseAIPersonalData.accuracy) * 0.2f;
	}	

	public override void Update()
	{
		_UpdateAim();
	}


	public override void LateUpdate()
	{
		updated = false;
	}	

	private void _UpdateAim()
	{
		if (init == false ||  _ownerShooterBaseAI == null ||  _ownerShooterBaseAI.targetter == null ||  _ownerShooterBaseAI.targetter.GetTargetTransform == null)
			return;

		if (updated)
			return;

		targetAimDirection = _ownerShooterBaseAI.targetter.GetTargetTransform.transform.position - _ownerGun.gunController.GetNowGunMuzzle().position;
		targetAimDirection.Normalize();
		
		// A higher aimSpeed gives a shorter smoothing time: aimSpeed 0.8 gives SmoothDamp about
		// 0.2 seconds to close the gap.
		float smoothTime = 1.0f - _ownerShooterBaseAI.shooterBaseAIPersonalData.aimSpeed;
		nowAimDirection = Vector3.SmoothDamp(nowAimDirection, targetAimDirection, ref aimDirectionVelocity, smoothTime);
		nowAimDirection.Normalize();

		// The offset is added after normalizing, so the stored direction is not unit length.
		nowAimDirection += increseRecoil;
		
		_ownerGun.OwnerManager.aimDirection = nowAimDirection;
		_ownerGun.OwnerManager.aimDirctionUpdateTime = Time.time;
		_ownerGun.OwnerManager.aimTargetPos = _ownerShooterBaseAI.targetter.GetTargetTransform.transform.position;
		
		updated = true;
	}

	public override void InitRecoil()
	{
	}

	private Vector2 _GetRandomMaxRecoil( Vector2 point )
	{
		return Vector2.zero;
	}

	public override void ResetRecoil()
	{
	}

	public override void UpdateRecoil()
	{
	}
}
