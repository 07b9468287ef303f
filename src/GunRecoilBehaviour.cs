/*
 * Screen-space recoil for the player's aim. _curAimPosition is a pixel offset from screen centre
 * that shots push outward and time pulls back to zero. IncreseRecoil sets a target offset; Update
 * moves toward it at recoilSpeed, then eases back to centre over a duration of offset length
 * divided by _curDecrement. SetRecoilParam has to run first, because most other methods read the
 * _gunStat and screen size it stores.
 */
using UnityEngine;
using MAFIA;


public class GunRecoilBehaviour : GunRecoilBehaviourBase 
{
	protected float				_curDecrement = 0;
	
	protected float 			_decrementStartTime = 0f;
	protected float 			_decrementDuration = 0f;
	
	protected Vector2			_nextAimPosition = Vector2.zero;
	protected Vector2			_screenSize = Vector2.zero;
	protected Vector2			_screenRatio = Vector2.one;

	protected Vector2			_savedAimPosition = Vector2.zero;

	public override float GetCurAimRadius()
	{
		return _curAimPosition.magnitude;
	}

	public override void SetRecoilParam( cGunStat gunStatData )
	{
		_screenSize.x = Screen.width; 
		_screenSize.y = Screen.height;

		_screenRatio.x = ( float ) Screen.width / ( float )Singleton<GameManager>.Instance.inGameUI.ingameUIRoot.manualWidth;
		_screenRatio.y = ( float ) Screen.height / ( float )Singleton<GameManager>.Instance.inGameUI.ingameUIRoot.manualHeight;

		_gunStat = gunStatData;

		// Copies the stat into the BattleTestOptionManager singleton, which then mirrors the
		// active gun.
		Singleton<BattleTestOptionManager>.Instance.MinIncrement = _gunStat.minIncrement;
		Singleton<BattleTestOptionManager>.Instance.MaxIncrement = _gunStat.maxIncrement;
		Singleton<BattleTestOptionManager>.Instance.RecoilAngle = _gunStat.recoilAngle;
		Singleton<BattleTestOptionManager>.Instance.RecoilWeight = _gunStat.recoilWeight;
		Singleton<BattleTestOptionManager>.Instance.MaxRecoilRadius = _gunStat.maxRecoilRadius;
		Singleton<BattleTestOptionManager>.Instance.MaxSpreadRadius = _gunStat.maxSpreadRadius;
		Singleton<BattleTestOptionManager>.Instance.Decrement = _gunStat.decrement;
		Singleton<BattleTestOptionManager>.Instance.DeTriggerDecrement = _gunStat.detriggerDecrementBonus;
		Singleton<BattleTestOptionManager>.Instance.CameraFollowRatio = _gunStat.cameraFollowingRatio;
		Singleton<BattleTestOptionManager>.Instance.RecoilSpeed = _gunStat.recoilSpeed;
	}


	public override Vector3 GetRecoilRotation()
	{
		float verticalFOV =  Singleton<GameManager>.Instance.cameraManager.MainGameCamera.fieldOfView;
		// Camera.aspect is width over height, so this product is a linear estimate of the
		// horizontal FOV: 60° at 16:9 gives about 106.7°.
		float horizontalFOV = Singleton<GameManager>.Instance.cameraManager.MainGameCamera.aspect;

		float horizontalFOVdeg = verticalFOV*horizontalFOV;
		// Maps pixels to degrees linearly: 54 px up on a 1080 px screen with a 60° FOV gives 3°.
		// The sign is flipped on x so that an upward offset pitches up.
		float upDownAngle = _curAimPosition.y / _screenSize.y * verticalFOV;
		float leftRightAngle = _curAimPosition.x / _screenSize.x * horizontalFOVdeg;

		Vector3 rotVec = new Vector3(-upDownAngle, leftRightAngle, 0);
		return rotVec;
	}

	public override Ray GetRecoilRay()
	{
		Vector3 screenPt;
		int x = Mathf.RoundToInt( _screenSize.x * 0.5f +  _curAimPosition.x );
		int y = Mathf.RoundToInt( _screenSize.y * 0.5f + _curAimPosition.y );
		screenPt = new Vector3( x, y, 0 );

		Ray ray = Camera.main.ScreenPointToRay( screenPt );
		return ray;
	}

	public override void EnableDetrigger( bool enable )
	{
		if( _gunStat == null )
		{
			MafiaDebug.Debug.LogErrorFormat( "GunRecoilBehaviour _gunStat is null" );
			return;
		}
		
		if( enable )
		{
			// On release, decay speeds up by the bonus (at least 1×) and the return restarts from
			// now. Decrement 100 with bonus 2 clears a 50 px offset in 0.25 s.
			_curDecrement = _gunStat.decrement * Mathf.Max( 1, _gunStat.detriggerDecrementBonus );
			_decrementDuration = _curAimPosition.magnitude / _curDecrement;
			_decrementStartTime = Time.time;
		}
		else
		{
			_curDecrement = _gunStat.decrement;
		}
	}	

	public override void IncreseRecoil()
	{
		// The kick is a random increment plus recoilWeight times the current offset, so it grows
		// the further the aim already is from centre. It is then rotated within ±recoilAngle/2 of
		// straight up.
		Vector3 temp = Vector3.up * ( UnityEngine.Random.Range( _gunStat.minIncrement, _gunStat.maxIncrement ) + _curAimPosition.magnitude * _gunStat.recoilWeight );
		
		float rand = _gunStat.recoilAngle * 0.5f;
		float deg = UnityEngine.Random.Range( -rand, rand );
		
		Quaternion q = Quaternion.Euler( 0f, 0f, deg );
		Vector3 v = q * temp;

		_nextAimPosition = _curAimPosition + new Vector2( v.x, v.y ); 

		// Reaching maxRecoilRadius replaces the target with a new point exactly on that radius,
		// within the same angle spread.
		if( _gunStat.maxRecoilRadius <= _nextAimPosition.magnitude )
		{
			_nextAimPosition = _GetRandomMaxRecoil();
		}
	}	

	public override void Update()
	{
		if( Vector2.zero == _curAimPosition && Vector2.zero == _nextAimPosition )
		{
			return;
		}
		
		if( Vector2.zero != _nextAimPosition )
		{
			Vector2 v = _nextAimPosition - _curAimPosition;
			Vector2 next = v.normalized * ( float )_gunStat.recoilSpeed * Time.deltaTime;
			
			// Snaps to the target when the remaining distance is no more than this frame's step,
			// then starts the return to centre from the new offset.
			if( v.sqrMagnitude <= next.sqrMagnitude )
			{
				_curAimPosition = _nextAimPosition;
				_nextAimPosition = Vector2.zero;
				
				_decrementStartTime = Time.time;
				_decrementDuration = _curAimPosition.magnitude / _curDecrement;
			}
			else
			{
				_curAimPosition += next;
			}
		}
		else
		{
			float deltaTime = Time.time - _decrementStartTime;
			float normalTime = Mathf.Clamp01( deltaTime / _decrementDuration );
			
			// easeInQuad gets the current value each frame, so the offset shrinks toward zero and
			// is exactly zero once normalTime reaches 1.
			_curAimPosition.x = LeanTween.easeInQuad( _curAimPosition.x, 0f, normalTime ); 
			_curAimPosition.y = LeanTween.easeInQuad( _curAimPosition.y, 0f, normalTime ); 
		}
	}

	public override void InitRecoil()
	{
		_curAimPosition = Vector2.zero;
		_nextAimPosition = Vector2.zero;
		_curDecrement = _gunStat.decrement;
	}	

	private Vector2 _GetRandomMaxRecoil()
	{
		Vector2 temp = Vector2.up * Mathf.Max( 0, ( float )_gunStat.maxRecoilRadius );
		
		float rand = _gunStat.recoilAngle * 0.5f;
		float deg = UnityEngine.Random.Range( -rand, rand );

		Quaternion q = Quaternion.Euler( 0f, 0f, deg );
		return  ( Vector2 )( q * temp );
	}

	public override void ResetRecoil()
	{
		InitRecoil();
	}

	public override void UpdateRecoil()
	{
		_curDecrement = _gunStat.decrement;
	}
}
