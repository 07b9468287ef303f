/*
 * Applies camera shake to this object's local transform. Each CameraShakeParam in paramList is
 * tied to a CameraAnimation type. PlayCameraAnimation starts the first entry of that type with the
 * position limits, and Update advances every entry by the frame's delta time. LateUpdate, which
 * Unity runs after all Update calls, sums the entries' movement and Euler rotation.
 * SetFireAnimParam overwrites the tuning of the Fire entry and does nothing if there is none.
 */
using UnityEngine;
using System.Collections.Generic;

public class MafiaFPSCamera : MafiaCameraBase {

	public AudioListener audiolistener;
	public Camera fpsCamera;
	public List<CameraShakeParam>	paramList = new List<CameraShakeParam>();
	public float		maxXAxisRotation	= 0.0f;		// MIN/MAX X축 회전
	public float		maxZAxisRotation	= 0.0f;		// MIN/MAX Z축 회전
	public float		maxXPosition		= 0.0f;		// MIN/MAX X축 이동값
	public float		maxYPosition		= 0.0f;		// MIN/MAX Y축 이동값
	public float		maxZPosition		= 0.0f;		// MIN/MAX Z축 이동값

	private Vector3 _totalMovement = Vector3.zero;
	private Vector3 _totalEulerRotation = Vector3.zero;
	
	public void OnStart() {
	}

	public void PlayCameraAnimation(CameraAnimation animationType, float ratio = 1.0f)
	{
		var param = paramList.Find(i => i.type == animationType);

		if(null != param)
		{
			param.Play(ratio, maxXPosition, maxYPosition, maxZPosition);
		}
	}

	public void SetFireAnimParam(float rotationX, float rotationZ, float movementX, float movementY, float movementZ, float amplitudeX, float amplitudeZ, float decrementRotation, float decrementPosition)
	{
		var param = paramList.Find(i => i.type == CameraAnimation.Fire);

		if (null != param)
		{
			param.rotationXIncrement = rotationX;
			param.rotationZIncrement = rotationZ;
			param.movementX = movementX;
			param.movementY = movementY;
			param.movementZ = movementZ;
			param.amplitudeXCycleSpeed = amplitudeX;
			param.amplitudeZCycleSpeed = amplitudeZ;
			param.decrementRotationSpeed = decrementRotation;
			param.decrementPositionSpeed = decrementPosition;
		}
	}

	public void Update()
	{
		for (int i = 0, len = paramList.Count; i < len; ++i)
		{
			paramList[i].Update(Time.deltaTime);
		}
	}

	public void LateUpdate()
	{
		if (paramList.Count == 0)
			return;

		_totalMovement = Vector3.zero;
		_totalEulerRotation = Vector3.zero;

		for (int i = 0, len = paramList.Count; i < len; ++i)
		{
			_totalMovement += paramList[i].movement;
			_totalEulerRotation += paramList[i].eulerRotation;
		}
		
		// Each axis of the sum is clamped to plus or minus its max: movement.y of 0.3 and 0.4 with
		// maxYPosition 0.5 gives 0.5, and with the default limits of 0 the offset stays zero. Yaw
		// is always 0, and an empty list leaves the transform untouched.
		transform.localPosition = new Vector3(Mathf.Clamp(_totalMovement.x, -maxXPosition, maxXPosition), Mathf.Clamp(_totalMovement.y, -maxYPosition, maxYPosition), Mathf.Clamp(_totalMovement.z, -maxZPosition, maxZPosition));
		
		transform.localRotation = Quaternion.Euler(Mathf.Clamp(_totalEulerRotation.x, -maxXAxisRotation, maxXAxisRotation), 0.0f, Mathf.Clamp(_totalEulerRotation.z, -maxZAxisRotation, maxZAxisRotation));
	}
}
