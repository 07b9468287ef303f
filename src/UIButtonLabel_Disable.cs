/*
 * On the Disabled state, saves the label's color and position and applies the configured ones; on
 * any other state, restores the saved values.
 */
using UnityEngine;

public class UIButtonLabel_Disable : UIButtonLabel {

	public Color color;
	public Vector3 localPosition;

	private Color prevColor;
	private Vector3 prevLocalPosition;
	private bool hasPrev;

	protected override void Awake ()
	{
		base.Awake();
	}
	
	protected override void ButtonStateCallBack (UIButtonColor.State buttonState)
	{
		switch(buttonState)
		{
		case UIButtonColor.State.Disabled:
			prevColor = label.color;
			prevLocalPosition = label.transform.localPosition;
			hasPrev = true;
			label.color = color;
			label.transform.localPosition = localPosition;
			break;	
		// Restores the saved look only once a Disabled state has saved it.
		default:
			if (hasPrev)
			{
				label.color = prevColor;
				label.transform.localPosition = prevLocalPosition;
			}
			break;
		}
	}
}
