/*
 * Hooks the button's state-change callback in Awake so subclasses can restyle this label per
 * state; the base does nothing.
 */
using UnityEngine;

public class UIButtonLabel : MonoBehaviour {

    [SerializeField]
	public UIButtonColor button;

	protected UILabel label;

	protected virtual void Awake()
	{
		label = GetComponent<UILabel> ();		
		button.stateChangeCallBack = ButtonStateCallBack;
	}

	protected virtual void ButtonStateCallBack(UIButtonColor.State buttonState)
	{
	}
}
