/*
 * Keeps a UI object over a world-space target every frame. It projects the target's position
 * through the world camera to viewport coordinates and back out through the UI camera, then
 * flattens z to 0.
 */
using UnityEngine; 

public class World2ScreenUI : MonoBehaviour 
{ 
	protected Camera	_UICamera; 		// UI Camera
	protected Camera	_worldCamera; 	// World Camera
	protected Transform	_targetTransfrom; // World Position

	public void SetUIData(Camera ui, Camera world, Transform target)
	{
		_UICamera			= ui;
		_worldCamera		= world;
		_targetTransfrom	= target;
	}

	protected virtual void LateUpdate()
	{
		_SetUIPosition(_UICamera, _worldCamera, _targetTransfrom);
	}

	protected void _SetUIPosition (Camera UICamera, Camera worldCamera, Transform targetTransform)
	{
		// Nothing moves until SetUIData has supplied all three references.
		if (null != UICamera && null != worldCamera && null != targetTransform)
		{
			Vector3 newPos = UICamera.ViewportToWorldPoint(worldCamera.WorldToViewportPoint(targetTransform.transform.position));
			newPos.z = 0.0f;
			transform.position = newPos;
		}
	}
}
