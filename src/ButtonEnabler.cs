/*
 * Lets a caller switch the UIButton on the same object back to enabled.
 */
using UnityEngine;

[RequireComponent (typeof(UIButton))]
public class ButtonEnabler : MonoBehaviour {
	public void BtnEnable()
	{
		GetComponent<UIButton>().isEnabled = true;
	}
}
