/*
 * Forwards drag movement and drag end to the assigned CarSkinInfo. The drag-start hook stays
 * empty.
 */
using UnityEngine;

public class DragStandCar : DragStand 
{
	public CarSkinInfo carSkinInfo = null;

	protected override void OnDragEnd()
	{
		carSkinInfo.DragEnd();
	}

	protected override void OnDrag(Vector2 delta)
	{
		carSkinInfo.Drag(delta);
	}
}
