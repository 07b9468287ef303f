/*
 * The base for aim movement controllers, holding the owner, the look-at target and the follow
 * target. Subclasses return their MOVETYPE and override the setters, which do nothing here.
 */
using UnityEngine;

/// <summary>
/// 조준이동에 쓰이는 기본클래스.
/// </summary>
public class TransformMoveBase : MonoBehaviour
{
	[HideInInspector]
	public Transform    OwnerTransform;
	public Transform    lookAtTarget;
	public Transform    followingTarget;

	public virtual MOVETYPE GetType() { return MOVETYPE.NONE; }

	public enum MOVETYPE
	{
		NONE = 0,
       
		WORLD_AXIS_TYPE = 1,
		LOCAL_AXIS_TYPE = 2,
		INGAME_TYPE = 3,
	}

	/// <summary>
	/// Clears all three references; Unity also calls a method named Reset when the component is
	/// reset in the editor.
	/// </summary>
	public void Reset()
	{
		Debug.Log("(aim) TransformMoveBase reset");
		lookAtTarget = null;
		followingTarget = null;
		OwnerTransform = null;
	}

	/// <summary>
	/// Subclass setters move OwnerTransform, so Init has to come first.
	/// </summary>
	public virtual void Init(Transform owner)
	{
		OwnerTransform = owner;
	}

	public virtual void SetFollowingTarget(Transform target, float yOffset, float followSpeed, float followDistance, bool attachingCamera)
	{
	}

	public virtual void SetLookAtTarget(Transform target, bool update = false, float followingRotSpeed = 3f)
	{
	}
}
