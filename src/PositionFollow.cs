/*
 * Eases this object toward a target each frame, keeping an offset that Awake takes from the
 * starting gap when no offset is set.
 */
using UnityEngine;

public class PositionFollow : MonoBehaviour 
{
	public Transform target;
	public bool	useAutoOffset	= true;
	public Vector3 offset = Vector3.zero;
	public float damping = 1;

	private Vector3 currVel = Vector3.zero;

	void Awake()
	{
		if(target && offset == Vector3.zero && useAutoOffset)
		{
			offset = transform.position - target.transform.position;
		}
	}

	void Update () 
	{
		if(target != null)
		{
			transform.position = Vector3.SmoothDamp(transform.position, target.transform.position + offset, ref currVel, damping);
		}
	}
}
