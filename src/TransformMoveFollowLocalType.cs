/*
 * A camera mover that, when not attached, interpolates from the current camera's starting position
 * to a viewpoint in front of and above the follow target. The interpolation runs over the time
 * since SetFollowingTarget. It reads the current camera from GameManager. Setting a follow target
 * also makes it the look-at target. When attached, and for rotation, it behaves like the
 * world-axis follower.
 */
using UnityEngine;
using Singleton;

/// <summary>
/// LOCAL_AXIS_TYPE
/// </summary>
public class TransformMoveFollowLocalType : TransformMoveBase
{
    public float    followingPositionSpeed = 3f;
    public float    followingRotationSpeed = 8f;
    public float    followingPositionYOffset = 1f;
    public float    followingDistanceOffset;
    public float    rotationSpeedWeightDistance = 10f;

    public bool     attached;

    Vector3         _startCameraPos;
    Quaternion      _startCameraQuaternion;
    float           _time;
    Vector3         _lookAtPos;
	float _LookAtTime;
	
	public override MOVETYPE GetType() { return MOVETYPE.LOCAL_AXIS_TYPE; }

	#region UNITY CALLBACK
	public void LateUpdate()
	{
		_UpdateController(Time.deltaTime);
	}
	#endregion

	#region PUBLIC METHODS
	public override void SetFollowingTarget(Transform target, float yOffset, float followSpeed, float followDistance, bool attachingCamera)
	{
		followingTarget = target;
        attached = attachingCamera;
        if (attachingCamera)
        {
            OwnerTransform.position = followingTarget.position;
            OwnerTransform.rotation = followingTarget.rotation;
        }
		followingPositionYOffset = yOffset;
		followingPositionSpeed = followSpeed;
		followingDistanceOffset = followDistance;

        // 현재 카메라
        Camera nowCam = Singleton<GameManager>.Instance.cameraManager.GetNowCamera;
        // The start is stored relative to the target and re-added each frame, so the path moves
        // along with the target.
        _startCameraPos = nowCam.transform.position - followingTarget.position;
        _startCameraQuaternion = nowCam.transform.rotation;
        // This is the start time for the interpolation ratio in _UpdateController.
        _time = Time.time;


		// This replaces any earlier look-at target with the follow target.
		lookAtTarget = target;
	}

	public override void SetLookAtTarget(Transform target, bool update = false, float followingRotSpeed = 3f)
	{
        lookAtTarget = target;
        followingRotationSpeed = followingRotSpeed;
        // The look point restarts at the owner's position, and the ease factor resets.
        _lookAtPos = OwnerTransform.position;
        _LookAtTime = 0.0f;
        if (update)
        {
            _Rotation(true);
        }
	}
	#endregion

	#region PRIVATE METHODS
	void _UpdateController(float dt)
	{
		if (null != followingTarget)
		{
            if (attached)
            {
                OwnerTransform.position = followingTarget.position;
                if (lookAtTarget == null)
                {
                    OwnerTransform.rotation = followingTarget.rotation;
                }
            }
            else
            {
                // 카메라가 기준으로 잡은 뷰포인트(머리위치)에 도달할때까지, 보간.
                float slerpTimeRatio = Mathf.Clamp01((Time.time - _time) * (followingPositionSpeed <= 0.0f ? 0.0001f : followingPositionSpeed));
                // The viewpoint lies along the target's forward axis at followingDistanceOffset
                // and is raised by followingPositionYOffset.
                Vector3 dir = followingTarget.transform.forward * followingDistanceOffset;
                dir.y += followingPositionYOffset;
                
                // 처음 시작시, 캐릭터 머리위의 뷰포인트까지 보간.
                OwnerTransform.position = Vector3.Slerp(_startCameraPos + followingTarget.position, followingTarget.position + dir, slerpTimeRatio);
            }
		}
		if (null != lookAtTarget)
		{
		    _Rotation(false);
		}
	}
	
	void _Rotation(bool force)
	{
		if (null == lookAtTarget)
        {
			return;
		}
		if (force)
		{
			OwnerTransform.transform.LookAt(lookAtTarget.position);
		}
		else
		{
            // The look point eases in with a growing factor, reaching the target once the factor
            // hits 1.
            _LookAtTime += followingRotationSpeed * Time.deltaTime;
            _lookAtPos = Vector3.Lerp(_lookAtPos, lookAtTarget.position, _LookAtTime);
            OwnerTransform.transform.LookAt(_lookAtPos, Vector3.up);
		}
	}
	#endregion
}
