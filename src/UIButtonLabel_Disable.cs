using UnityEngine;

public class UIButtonLabel_Disable : UIButtonLabel {

	public Color color;
	public Vector3 localPosition;

	private Color prevColor;
	private Vector3 prevLocalPosition;

	protected override void Awake ()
	{
		base.Awake();
	}
	
	protected override void ButtonStateCallBack (UIButtonColor.State buttonState)
	{
		switch(buttonState)
		{
		case UIButtonColor.State.Disabled:
			// Saves the normal look before applying the disabled one so any later state can
			// restore it.
			prevColor = label.color;
			prevLocalPosition = label.transform.localPosition;
			label.color = color;
			label.transform.localPosition = localPosition;
			break;	
		// If the first state seen is not Disabled, this applies the saved defaults, which are
		// still unset at that point.
		default:
			label.color = prevColor;
			label.transform.localPosition = prevLocalPosition;
			break;
		}
	}
}
