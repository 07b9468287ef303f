/*
 * Forwards drag movement and drag end to the assigned CharacterPopup, which must be set. The
 * drag-start hook stays empty.
 */
using UnityEngine;

public class DragStandCharacter : DragStand
{
	public CharacterPopup characterPopup = null;

	protected override void OnDragEnd()
	{
		characterPopup.DragEnd();
	}

	protected override void OnDrag(Vector2 delta)
	{
		characterPopup.Drag(delta);
	}
}
