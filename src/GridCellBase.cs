/*
 * Base class for cells in a GridBase. Awake records the cell's local position, scale and rotation.
 * SetCell passes the data to the subclass through UpdateCellData and then restores that recorded
 * transform, so changes to a cell's layout made while filling it do not carry over.
 */
using UnityEngine;

public abstract class GridCellBase : MonoBehaviour
{
	[HideInInspector]
	public GridBase grid;

	private Vector3 initPos;
	private Vector3 initScale;
	private Quaternion initRot;

	protected abstract void UpdateCellData(object data);

	public virtual void ProcessGridCellEvent(GridCellEvent gridEvent)
	{

	}

	public void SetCell(object data)
	{
		UpdateCellData(data);
		InitTransform();
	}

	protected virtual void Awake()
	{
		_initStoreTransform();
	}

	void _initStoreTransform()
	{
		initPos = transform.localPosition;
		initScale = transform.localScale;
		initRot = transform.localRotation;
	}

	public void InitTransform()
	{
		transform.localPosition = initPos;
		transform.localScale = initScale;
		transform.localRotation = initRot;
	}

	public virtual void UpdateUI()
	{ }

}
