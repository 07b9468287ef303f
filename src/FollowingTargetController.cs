/*
 * Each frame moves this object toward a followed transform, either copying its position and
 * rotation when attached or easing toward a point above it while turning to face it.
 */
using UnityEngine;

public class FollowingTargetController : MonoBehaviour {
	public Transform followingTarget; 

	public float followingPositionSpeed = 7f;
	public float followingRotationSpeed = 8f;
	public float followingPositionYOffset = 1f;

	public	bool	attached;
	Transform	mTrans;

	void	Start()
	{
		mTrans = transform;
	}

	/// <summary>
	/// Unparents first, so the world-space moves in Update aren't added to a parent's motion.
	/// </summary>
	public void	SetFollowingTarget(Transform	target)
	{
		transform.parent = null;

		this.followingTarget = target;
	}

	void Update () {
		if (null != followingTarget) 
		{
			if (attached)
			{
				mTrans.position = followingTarget.position;
				mTrans.rotation = followingTarget.rotation;
			}
			else
			{
				Vector3	newPositionSet = new Vector3( 0, followingPositionYOffset, 0);
				Vector3	direction = followingTarget.position - mTrans.position;
				float	distance = direction.magnitude;
				// Skips turning within 0.1 units, where the direction is too short to give a
				// reliable facing.
				if( distance > 0.1f)
				{
					Quaternion	rotation = Quaternion.LookRotation( direction);
					mTrans.rotation = Quaternion.Slerp( mTrans.rotation, rotation, Mathf.Clamp01( followingRotationSpeed * Time.deltaTime));
				}
				// Clamp01 caps the blend at 1; e.g. speed 7 at 0.05 s per frame moves 35% of the
				// remaining gap.
				mTrans.position = Vector3.Lerp( mTrans.position, followingTarget.position + newPositionSet, Mathf.Clamp01( followingPositionSpeed * Time.deltaTime));
			}
		}
	}
}
