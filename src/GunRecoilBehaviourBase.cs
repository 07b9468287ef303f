/*
 * Base type for the recoil strategies that GunRecoil delegates to. It holds the owner gun, its
 * shooter, the gun stat and a 2D aim offset, and gives neutral defaults for subclasses to
 * override. CreateGunRecoilBehaviour maps a RECOIL_BEHAVIOUR_TYPE to a concrete subclass.
 */
using UnityEngine;

public class GunRecoilBehaviourBase 
{
	protected cGunStat			_gunStat;
	protected ShooterBase		_shooterBase;
	protected GunBase 			_ownerGun;
	
	protected Vector2			_curAimPosition = Vector2.zero;	
	
	public cGunStat 			gunStat
	{
		get
		{
			return _gunStat;	
		}
	}
	public float 				CameraFollowingRatio
	{
		get
		{
			// Reads _gunStat directly, so a subclass's SetRecoilParam must have stored a stat
			// first.
			return ( float ) _gunStat.cameraFollowingRatio;	
		}
	}	

	public Vector2				CurAimPosition
	{
		get
		{
			return _curAimPosition;
		}
	}

	public static GunRecoilBehaviourBase CreateGunRecoilBehaviour( RECOIL_BEHAVIOUR_TYPE type )
	{
		switch( type )
		{
		case RECOIL_BEHAVIOUR_TYPE.USER_NORMAL_RECOIL:
			return new GunRecoilBehaviour();

		case RECOIL_BEHAVIOUR_TYPE.USER_RADIUS_RECOIL:
			return new RadiusGunRecoilBehaviour();

		case RECOIL_BEHAVIOUR_TYPE.AI_NORMAL_RECOIL:
			return new AIRecoilBehaviour();
		
		}
		
		// Any other type gives null, which GunRecoil treats as having no behaviour.
		return null;
	}

	public virtual float GetCurAimRadius()
	{
		return _curAimPosition.magnitude;
	}	

	public virtual void SetOwnerGun( GunBase gun )
	{
		_shooterBase = gun.Owner;
		_ownerGun = gun;
	}

	public virtual void SetRecoilParam( cGunStat gunStatData )
	{
	}


	public virtual void InitRecoil()
	{
		_curAimPosition = Vector2.zero;
	}


	public virtual Vector3 GetRecoilRotation()
	{
		return Vector3.zero;
	}

	public virtual Ray GetRecoilRay()
	{
		return new Ray();
	}

	public virtual void EnableDetrigger( bool enable )
	{
				
	}

	public virtual void IncreseRecoil()
	{
				
	}	

	public virtual void Update()
	{
				
	}	

	public virtual void LateUpdate()
	{
	
	}	

	public virtual void ResetRecoil()
	{
	}

	public virtual void UpdateRecoil()
	{
	}
}
