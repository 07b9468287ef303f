/*
 * Stores press and drag state from the OnPress, OnDragStart and OnDragEnd messages in public flags
 * that readers poll and then clear with ResetEvent.
 */
using UnityEngine;

public class TouchEventWriter : MonoBehaviour {
	
	private void OnPress (bool pressed) {
		pressEvent = pressed;
	}
	
	private void OnDragStart(){
		drag = true;
	}
	
	private void OnDragEnd(){
		drag = false;
	}


	
	[HideInInspector]
	public bool pressEvent;

	[HideInInspector]
	public bool drag;

	public void ResetEvent(){
		pressEvent = false;
		drag = false;
	}

}
