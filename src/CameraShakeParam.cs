using UnityEngine;

[System.Serializable]
public class CameraShakeParam
{
	public CameraAnimation type;

	/* Rotation Value */
	public float		amplitudeXCycleSpeed = 1.0f; // x축 회전 속도
	public float		amplitudeZCycleSpeed	= 1.0f;							// z축 회전 속도
	public float		rotationXIncrement	= 0.0f;							// 원하는 X축 회전값
	public float		rotationZIncrement	= 0.0f;							// 원하는 Z축 회전값

	/* Position Value */
	public float		movementX	= 0.0f;									// X축 이동값
	public float		movementY	= 0.0f;									// Y축 이동값
	public float		movementZ	= 0.0f;									// Z축 이동값
	public float		decrementRotationSpeed	= 20.0f;					// 회전 감소 속도 (수치가 높을수록 빠르다.)
	public float		decrementPositionSpeed	= 1.0f;						// 위치 감소 속도 (수치가 높을수록 빠르다.)

	public bool			isNoWave = false;

	public bool			bidirectionalRotationX = false;
	public bool			bidirectionalRotationZ = false;
	public bool			bidirectionalMovementX = false;
	public bool			bidirectionalMovementY = false;
	public bool			bidirectionalMovementZ = false;

	/* Result Value */
	[HideInInspector]
	public Vector3		eulerRotation	= Vector3.zero;						// 회전에 의한 결과값
	[HideInInspector]
	public Vector3		movement		= Vector3.zero;						// 이동에 의한 결과값

	/* Simulation Value */
	private float		_forceXAxisAmplitude		= 0.0f;					// X축 직전 회전값
	private float		_accXAistimeToAngle			= 0.0f;					// X축 누적 삼각값
	private float		_forceZAxisAmplitude		= 0.0f;					// Z축 직전 회전값
	private float		_accZAistimeToAngle			= 0.0f;					// Z축 누적 삼각값
	private float		_accPositionXToAngle		= 0.0f;					// X축 누적 삼각값
	private float		_accPositionYToAngle		= 0.0f;					// Y축 누적 삼각값
	private float		_accPositionZToAngle		= 0.0f;					// Z축 누적 삼각값
	private float		_forceXPosition				= 0.0f;					// X축 직전 위치값
	private float		_forceYPosition				= 0.0f;					// Y축 직전 위치값
	private float		_forceZPosition				= 0.0f;					// Z축 직전 위치값
	private float		_forceXPosDuration			= 0.0f;					// X축 흔들림 지속 시간
	private float		_forceYPosDuration			= 0.0f;					// Y축 흔들림 지속 시간
	private float		_forceZPosDuration			= 0.0f;					// Z축 흔들림 지속 시간
	private float		_passedTime					= 0.0f;					// 지나간 시간

	/// <summary>
	/// 흔들림을 감소시킨다. (Update 안에서 변화 시간 계산)
	/// </summary>
	/// <param name="deltaTime">Delta per second.</param>
	private void _UpdateDecrement(float deltaTime)
	{
		// Zero delta, as when paused, leaves the shake frozen instead of advancing time.
		if(deltaTime == 0.0f)
			return;

		_passedTime += deltaTime;

		// 진폭(축 회전 범위)이 0보다 크다면 진폭을 감소시킨다.
		if(0.0f < Mathf.Abs(_forceXAxisAmplitude) || 0.0f < Mathf.Abs(_forceZAxisAmplitude))
		{
			// Lerp by speed times delta is frame-rate dependent; at 20 and 0.05 s the factor
			// reaches 1 and the amplitude drops to 0 in one frame.
			_forceXAxisAmplitude = Mathf.Lerp(_forceXAxisAmplitude, 0.0f, decrementRotationSpeed * deltaTime);
			
			// Snaps tiny amplitudes to zero so the shake ends instead of approaching zero forever.
			if(0.01f > Mathf.Abs(_forceXAxisAmplitude))
			{
				_forceXAxisAmplitude = 0.0f;
			}

			_forceZAxisAmplitude = Mathf.Lerp(_forceZAxisAmplitude, 0.0f, decrementRotationSpeed * deltaTime);
			
			if(0.01f > Mathf.Abs(_forceZAxisAmplitude))
			{
				_forceZAxisAmplitude = 0.0f;
			}
		}

		// 힘(강도)이 0보다 크다면 감소시킨다.
		if(0.0f < Mathf.Abs(_forceXPosition) || 0.0f < Mathf.Abs(_forceYPosition) || 0.0f < Mathf.Abs(_forceZPosition))
		{
			// Eases from the current value toward zero by elapsed time over duration. A zero
			// duration makes the ratio NaN or infinity; with force zero this happens only when
			// force is already zero.
			_forceXPosition = LeanTween.easeOutQuad(_forceXPosition, 0.0f, Mathf.Clamp01(_passedTime / _forceXPosDuration));
			_forceYPosition = LeanTween.easeOutQuad(_forceYPosition, 0.0f, Mathf.Clamp01(_passedTime / _forceYPosDuration));
			_forceZPosition = LeanTween.easeOutQuad(_forceZPosition, 0.0f, Mathf.Clamp01(_passedTime / _forceZPosDuration));
		}
	}

	/// <summary>
	/// 카메라 흔들림을 계산한다.
	/// </summary>
	/// <param name="deltaTime">Delta time.</param>
	public void Update(float deltaTime)
	{
		if(deltaTime == 0.0f)
			return;

		if(0.0f < Mathf.Abs(_forceXAxisAmplitude) || 0.0f < Mathf.Abs(_forceZAxisAmplitude))
		{
			// 축 회전 속도와 경과 시간을 이용하여 현재 가중치 값을 계산한다. (Sin 에서 삼각값 이용)
			_accXAistimeToAngle += this.amplitudeXCycleSpeed * deltaTime;
			_accZAistimeToAngle += this.amplitudeZCycleSpeed * deltaTime;

			float x = 0.0f;
			float z = 0.0f;
			if(!isNoWave)
			{
				// Abs keeps the phase positive, so a negative cycle speed gives the same wave as a
				// positive one.
				float curXLerp = (float)System.Math.Sin((double)System.Math.Abs(_accXAistimeToAngle));
				float curZLerp = (float)System.Math.Sin((double)System.Math.Abs(_accZAistimeToAngle));

				// 가중치 값으로 흔들림 강도를 곱하여 회전 결과값을 얻는다.
				x = _forceXAxisAmplitude * curXLerp;
				z = _forceZAxisAmplitude * curZLerp;

				eulerRotation = new Vector3(x, 0.0f, z);
			}
			else
			{
				// Without a wave the rotation ramps linearly to full amplitude once the phase
				// reaches 1, then holds while the amplitude decays.
				x = _forceXAxisAmplitude * Mathf.Clamp01((float)(System.Math.Abs(_accXAistimeToAngle)));
				z = _forceZAxisAmplitude * Mathf.Clamp01((float)(System.Math.Abs(_accZAistimeToAngle)));

				eulerRotation = new Vector3(x, 0.0f, z);
			}
		}
		else
		{
			// Phase resets only once both amplitudes are zero, so the next shake starts from
			// sin(0).
			_accXAistimeToAngle = _accZAistimeToAngle = 0.0f;

			eulerRotation = Vector3.zero;
		}

		if(0.0f < Mathf.Abs(_forceXPosition) || 0.0f < Mathf.Abs(_forceYPosition) || 0.0f < Mathf.Abs(_forceZPosition))
		{
			// 시간에 따른 가중치 값을 계산한다.
			_accPositionXToAngle += this._forceXPosition * deltaTime;

			// 가중치 값에 강도를 곱하여 상하 흔들림 값을 계산한다.
			float x = _forceXPosition * Mathf.Sin(_accPositionXToAngle);

			_accPositionYToAngle += this._forceYPosition * deltaTime;
				
			float y = _forceYPosition * Mathf.Sin(_accPositionYToAngle);

			_accPositionZToAngle += this._forceZPosition * deltaTime;

			float z = _forceZPosition * Mathf.Sin(_accPositionZToAngle);

			movement = new Vector3(x, y, z);
		}
		else
		{
			// 위치 이동값이 없다면 0으로 설정한다.
			movement = Vector3.zero;
		}

		// Decay runs after the output is computed, so the first frame after Play uses the full
		// impulse.
		_UpdateDecrement(deltaTime);
	}
	
	/// <summary>
	/// 카메라 흔들림을 처리한다.
	/// </summary>
	public void Play(float ratio, float maxX, float maxY, float maxZ)
	{
		// Each Play restarts phase and decay time, but amplitudes and forces are added to what is
		// left, so rapid fire stacks.
		_accXAistimeToAngle = 0.0f;
		_accZAistimeToAngle = 0.0f;

		_accPositionXToAngle = 0.0f;
		_accPositionYToAngle = 0.0f;
		_accPositionZToAngle = 0.0f;

		_forceXPosDuration = 0.0f;
		_forceYPosDuration = 0.0f;
		_forceZPosDuration = 0.0f;

		_passedTime = 0.0f;

		// 축 흔들림 계산
		if (bidirectionalRotationX && 0 == UnityEngine.Random.Range(0, 2))
		{
			_forceXAxisAmplitude += this.rotationXIncrement * ratio * -1;
		}
		else
		{
			_forceXAxisAmplitude += this.rotationXIncrement * ratio;
		}

		if (bidirectionalRotationZ && 0 == UnityEngine.Random.Range(0, 2))
		{
			_forceZAxisAmplitude += this.rotationZIncrement * ratio * -1;
		}
		else
		{
			_forceZAxisAmplitude += this.rotationZIncrement * ratio;
		}

		// 위치 흔들림 계산
		if (bidirectionalMovementX && 0 == UnityEngine.Random.Range(0, 2))
		{
			_forceXPosition += this.movementX * ratio * -1;
		}
		else
		{
			_forceXPosition += this.movementX * ratio;
		}

		// X축 범위를 체크한다.
		_forceXPosition = Mathf.Clamp(_forceXPosition, -maxX, maxX);

		// X축 위치의 속도 연산을 한다. 
		_forceXPosDuration += Mathf.Abs(_forceXPosition / decrementPositionSpeed);

		if (bidirectionalMovementY && 0 == UnityEngine.Random.Range(0, 2))
		{
			_forceYPosition += this.movementY * ratio * -1;
		}
		else
		{
			_forceYPosition += this.movementY * ratio;
		}

		// Y축 범위를 체크한다.
		_forceYPosition = Mathf.Clamp(_forceYPosition, -maxY, maxY);

		// Y축 위치의 속도 연산을 한다. 
		_forceYPosDuration += Mathf.Abs(_forceYPosition / decrementPositionSpeed);

		if (bidirectionalMovementZ && 0 == UnityEngine.Random.Range(0, 2))
		{
			_forceZPosition += this.movementZ * ratio * -1;
		}
		else
		{
			_forceZPosition += this.movementZ * ratio;
		}

		// Z축 범위를 체크한다.
		_forceZPosition = Mathf.Clamp(_forceZPosition, -maxZ, maxZ);

		// Z축 위치의 속도 연산을 한다. 
		_forceZPosDuration += Mathf.Abs(_forceZPosition / decrementPositionSpeed);
	}
}
