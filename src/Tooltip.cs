/*
 * Shows a localized tooltip popup at this object's position while it is pressed, and closes it on
 * release.
 */
using UnityEngine;

public class Tooltip : MonoBehaviour 
{
	public string localizationKey;

	void OnPress(bool pressed)
	{
		if (pressed)
		{
			PopupManager.Open<TooltipPopup>(new TooltipPopupData(Localization.Get(localizationKey), transform.position, NGUIText.Alignment.Center));
		}
		else
		{
			PopupManager.Close<TooltipPopup>();
		}
	}
}
