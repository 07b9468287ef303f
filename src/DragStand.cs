/*
 * A base component with empty drag hooks that subclasses override to forward drag events.
 */
using UnityEngine;

public class DragStand : MonoBehaviour
{
	protected virtual void OnDragStart()
	{
	}

	protected virtual void OnDragEnd()
	{
	}

	protected virtual void OnDrag(Vector2 delta)
	{
	}
}
