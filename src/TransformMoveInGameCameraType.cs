/*
 * A camera mover that follows like TransformMoveFollow but skips any step while OwnerTransform is
 * null. When attached, it copies the target's position and rotation and does no look-at turning.
 * Otherwise it turns with LookRotation toward the look target, faster when closer. It does not
 * turn at all when the target is within followingPositionYOffset.
 */
using UnityEngine;

/// <summary>
/// INGAME_TYPE
/// </summary>
public class TransformMoveInGameCameraType : TransformMoveBase
{
    public float    followingPositionSpeed = 3f;
    public float    followingRotationSpeed = 8f;
    public float    followingPositionYOffset = 1f;
    public float    followingDistanceOffset;
    public float    rotationSpeedWeightDistance = 10f;

    public bool     attached;

    public TransformMoveBase movementController = new TransformMoveFollow();

	public override MOVETYPE GetType() { return MOVETYPE.INGAME_TYPE; }

	#region UNITY CALLBACK
	public void LateUpdate()
	{
		_UpdateController(Time.deltaTime);
	}
	#endregion

	#region PUBLIC METHODS
	/// <summary>
	/// Only the target and the attached flag are stored; the offset, speed and distance come from
	/// the inspector fields, not from the arguments.
	/// </summary>
	public override void SetFollowingTarget(Transform target, float yOffset, float followSpeed, float followDistance, bool attachingCamera)
	{
		followingTarget = target;
        attached = attachingCamera;
        if (attachingCamera && null != OwnerTransform)
        {
            OwnerTransform.position = followingTarget.position;
            OwnerTransform.rotation = followingTarget.rotation;
        }
	}

	public override void SetLookAtTarget(Transform target, bool update = false, float followingRotSpeed = 3f)
	{
        if (target == null)
        {
            MafiaDebug.Debug.Log("[AIM ERROR]", "(aim) SetLookAtTarget targetTransform is null!!");
        }
        // A null target is logged but still assigned, which clears the look target.
        lookAtTarget = target;
        if (update)
        {
            // The rotation speed changes only when an immediate turn is requested.
            followingRotationSpeed = followingRotSpeed;
            Rotation(true);
        }
	}
	#endregion

	#region PRIVATE METHODS
	void _UpdateController(float dt)
	{
		if (null != followingTarget && null != OwnerTransform)
		{
            if (attached)
            {
                OwnerTransform.position = followingTarget.position;
                OwnerTransform.rotation = followingTarget.rotation;
            }
            else
            {
                Vector3 offset = new Vector3(0, followingPositionYOffset, 0);
                Vector3 dir = OwnerTransform.position - followingTarget.position;
                dir = dir.normalized * followingDistanceOffset;
                OwnerTransform.position = Vector3.Lerp(OwnerTransform.position, followingTarget.position + offset + dir, Mathf.Clamp01(followingPositionSpeed * dt));
            }
		}
		// Skipped when attached, because the rotation is already copied from the target above.
		if (!attached && null != lookAtTarget)
		{
		    Rotation(false);
		}
	}

    protected virtual void Rotation(bool force)
    {
        if (null == lookAtTarget || null == OwnerTransform)
        {
            return;
        }

        Vector3 v = lookAtTarget.position - OwnerTransform.position;
        float vMagnitude = v.magnitude;
        // followingPositionYOffset also serves as the minimum distance for turning, so
        // LookRotation is never given a near-zero vector.
        if (vMagnitude > followingPositionYOffset)
        {
            Quaternion targetRotation = Quaternion.LookRotation(v);
            if (force)
            {
                OwnerTransform.rotation = targetRotation;
            }
            else
            {
                // With weight 10 and distance 4, the speed is 8 × 6 = 48, and at dt 0.02 the
                // factor clamps to 0.96. At distance 12 the multiplier is 1, giving 0.16.
                float weightedSpeed = followingRotationSpeed * Mathf.Max(1, rotationSpeedWeightDistance - vMagnitude);
                OwnerTransform.rotation = Quaternion.Lerp(OwnerTransform.rotation, targetRotation, Mathf.Clamp01(weightedSpeed * Time.deltaTime));
            }
        }
    }
	#endregion
}
