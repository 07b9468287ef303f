/*
 * Spread-radius recoil: rather than moving the aim point, each shot picks a random point inside a
 * circle around screen centre. The circle then widens and shrinks back over time. GetRecoilRay
 * both samples a point and grows the radius, so each call counts as one shot.
 */
using UnityEngine;
using MAFIA;


public class RadiusGunRecoilBehaviour : GunRecoilBehaviour 
{
	private float				_curRecoilRadius = 0;

	public override float GetCurAimRadius()
	{
		return _curRecoilRadius;
	}

	private void _IncreaseRecoil()
	{
		float temp = UnityEngine.Random.Range( _gunStat.minIncrement, _gunStat.maxIncrement );
		
		// The new radius is the old one times recoilWeight plus a random increment, capped at
		// maxRecoilRadius: 10 × 0.5 + 4 gives 9.
		_curRecoilRadius = Mathf.Min( ( float )_gunStat.maxRecoilRadius, ( _curRecoilRadius * _gunStat.recoilWeight + temp ) );
		
		_decrementStartTime = Time.time;
		_curDecrement = _gunStat.decrement;
		_decrementDuration = _curRecoilRadius / _curDecrement;
	}

	public override Ray GetRecoilRay()
	{
		Vector2 temp = UnityEngine.Random.insideUnitCircle * _curRecoilRadius;
		_IncreaseRecoil();
		
		Vector3 screenPt;
		int x = Mathf.RoundToInt( _screenSize.x * 0.5f +  temp.x );
		int y = Mathf.RoundToInt( _screenSize.y * 0.5f + temp.y );
		screenPt = new Vector3( x, y, 0 );
		
		return Camera.main.ScreenPointToRay( screenPt );
	}

	public override void EnableDetrigger( bool enable )
	{
		if( _gunStat == null )
		{
			MafiaDebug.Debug.LogErrorFormat( "RadiusGunRecoilBehaviour _gunStat is null" );
			return;
		}
		
		if( enable )
		{
			_curDecrement = _gunStat.decrement * Mathf.Max( 1f, _gunStat.detriggerDecrementBonus );
			_decrementDuration = _curRecoilRadius / _curDecrement;
		}
		else
		{
			_curDecrement = _gunStat.decrement;
		}
	}

	public override void Update()
	{
		// The aim-offset logic from GunRecoilBehaviour still runs before the radius decays.
		base.Update();
		
		float deltaTime = Time.time - _decrementStartTime;
		float normalTime = Mathf.Clamp01( deltaTime / _decrementDuration );
		
		_curRecoilRadius = LeanTween.easeInQuad( _curRecoilRadius, 0f, normalTime ); 
		
	}

	public override void InitRecoil()
	{
		base.InitRecoil();
		
		_curRecoilRadius = 0f;
	}
}
