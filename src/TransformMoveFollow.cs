/*
 * Each LateUpdate moves the owner toward the follow target and turns it toward the look-at target.
 * When attached, it snaps to the target's position. Otherwise it eases toward a point above the
 * target, a set distance away on the owner's side. Rotation aims at a look point that is lerped
 * toward the target with a growing factor.
 */
using UnityEngine;

/// <summary>
/// WORLD_AXIS_TYPE
/// </summary>
public class TransformMoveFollow : TransformMoveBase
{
    public float    followingPositionSpeed = 3f;
    public float    followingRotationSpeed = 8f;
    public float    followingPositionYOffset = 1f;
    public float    followingDistanceOffset;
    public float    rotationSpeedWeightDistance = 10f;

    public bool     attached;

    Vector3         _lookAtPos;
	float _LookAtTime;
	
	public override MOVETYPE GetType() { return MOVETYPE.WORLD_AXIS_TYPE; }

	#region UNITY CALLBACK
	public void LateUpdate()
	{
		_UpdateController(Time.deltaTime);
	}
	#endregion

	#region PUBLIC METHODS
	/// <summary>
	/// With attachingCamera set, the owner snaps at once and LateUpdate keeps it snapped; this uses
	/// OwnerTransform, so Init must have run.
	/// </summary>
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
	}

	public override void SetLookAtTarget(Transform target, bool update = false, float followingRotSpeed = 3f)
	{
        lookAtTarget = target;
        followingRotationSpeed = followingRotSpeed;
        // The look point restarts at the owner's position and the ease factor restarts at zero, so
        // the turn begins again from here.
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
            // attach처리가 되있으면 타겟에 월드좌표로 바로 셋팅.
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
                Vector3 offset = new Vector3(0, followingPositionYOffset, 0);
                // dir keeps the owner on its current side of the target. For example, with the
                // owner at (0,0,-10), the target at the origin, distance 5 and yOffset 1, the goal
                // is (0,1,-5).
                Vector3 dir = OwnerTransform.position - followingTarget.position;
                dir = dir.normalized * followingDistanceOffset;
                // With speed 3 and dt 0.02, the owner covers 6% of the remaining gap each frame.
                OwnerTransform.position = Vector3.Lerp(OwnerTransform.position, followingTarget.position + offset + dir, Mathf.Clamp01(followingPositionSpeed * dt));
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
            // The factor accumulates, so at speed 8 it reaches 1 after about 0.125 s; after that
            // the look point matches the target.
            _LookAtTime += followingRotationSpeed * Time.deltaTime;
            _lookAtPos = Vector3.Lerp(_lookAtPos, lookAtTarget.position, _LookAtTime);
            OwnerTransform.transform.LookAt(_lookAtPos, Vector3.up);
		}
	}
	#endregion
}
