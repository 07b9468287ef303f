/*
 * Shotgun crosshair. While aiming, it enables a box aim collider on the camera manager and turns
 * red whenever that collider's callback reports lock-on. UpdateCrosshair pushes each piece outward
 * along its original direction so the pieces cover the recoil radius.
 */
using UnityEngine;

public class ShotgunCrosshairController : CrosshairController
{
	float _recoilRadius;

	public Vector3 aimColliderSize = new Vector3(1.0f, 1.0f, 20.0f);
	
	bool _lockOn = false;

	public override void AimOn()
	{
		base.AimOn();
		
		Singleton<GameManager>.Instance.cameraManager.ResetShotGunAimCollider( aimColliderSize, _EnableLockOn );
		Singleton<GameManager>.Instance.cameraManager.EnableShotGunAimCollider( true );
	}

	public override void AimOff()
	{
		base.AimOff();
		Singleton<GameManager>.Instance.cameraManager.EnableShotGunAimCollider( false);
	}

	protected override void _ResetCrosshair()
	{
		if( null != centerDot )
		{
			centerDot.transform.localPosition = Vector3.zero;
		}
		
		_recoilCenterPosition = Vector2.zero;
	}
	
	public override void UpdateCrosshair( float recoilRadius, float time )
	{
		_recoilRadius = recoilRadius;
		float magnitude = _recoilCenterPosition.magnitude;
		Vector3 target = Vector3.zero;
		for( int i = 0; i < pieces.Length; i++ )
		{
			if( recoilPosition && ( null != _orginDistance ) )
			{
				// Pieces never move inside their original distance. A radius of 30 plus a centre
				// offset of 5 moves a piece with origin distance 20 out to 35, which is then
				// scaled by the screen ratio.
				target = _originDirection[i].normalized * Mathf.Max( _orginDistance[i], _recoilRadius + magnitude );
				pieces[i].transform.localPosition = new Vector3( target.x * _screenRatio.x, target.y * _screenRatio.y, 0 );
			}
			if( alphaAnim )
			{
				// At zero offset, 1/0 is infinity and Min clamps alpha to 1; alpha drops below 1
				// once magnitude passes about 3.3.
				pieces[i].alpha = Mathf.Min( 1, 1 / ( magnitude * 0.3f ) );
			}
		}
	}

	void _EnableLockOn( bool enable )
	{
		// A repeated report of the same state leaves the colours untouched.
		if( _lockOn != enable )
		{
			_lockOn = enable;

			if( _lockOn )
			{
				for( int i = 0; i < pieces.Length; i++ )
				{
					pieces[i].color = Color.red;
				}
				
				if( null != centerDot )
				{
					centerDot.color = Color.red;
				}
			}
			else
			{
				for( int i = 0; i < pieces.Length; i++ )
				{
					pieces[i].color = Color.white;
				}
				
				if( null != centerDot )
				{
					centerDot.color = Color.white;
				}
			}
		}
	}
}
