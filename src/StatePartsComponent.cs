/*
 * Drives the owner's partsObj from this component's own local transform while enabled. It treats
 * that transform as an offset from the pose of partsObj captured in OnEnable, and puts that pose
 * back in OnDisable.
 */
using UnityEngine;


public class StatePartsComponent : MonoBehaviour
{
    public bool ready = true;

	public StateParts OwnerStateParts;

	protected Vector3 initLocalPos;
	protected Vector3 initLocalScale;
	protected Quaternion initLocalRot;

	void Awake()
	{
	}

	protected virtual void OnEnable()
	{
		initLocalPos = OwnerStateParts.partsObj.transform.localPosition;
		initLocalRot = OwnerStateParts.partsObj.transform.localRotation;
		initLocalScale = OwnerStateParts.partsObj.transform.localScale;
	}

	protected virtual void OnDisable()
	{
		OwnerStateParts.partsObj.transform.localPosition = initLocalPos;
		OwnerStateParts.partsObj.transform.localRotation = initLocalRot;
		OwnerStateParts.partsObj.transform.localScale = initLocalScale;
	}

	void Update()
	{
		if(OwnerStateParts == null)
			return;
		
		OwnerStateParts.partsObj.transform.localPosition = transform.localPosition + initLocalPos;
		OwnerStateParts.partsObj.transform.localRotation = transform.localRotation * initLocalRot;
		// Scale is offset by its difference from one: an own scale of (1.2, 1, 1) on a base of (2,
		// 2, 2) gives (2.2, 2, 2).
		OwnerStateParts.partsObj.transform.localScale = transform.localScale + initLocalScale - Vector3.one;

	}

}
