/*
 * Opens the popup named after the assigned helpPopup's type, passing no data.
 */
using UnityEngine;

public class HelpButton : MonoBehaviour 
{
	public PopupBase	helpPopup;

	public void OnClick()
	{
		PopupManager.Open(helpPopup.GetType().Name, null);
	}
}
