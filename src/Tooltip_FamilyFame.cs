/*
 * Opens the family fame tooltip popup while pressed and closes it on release.
 */
using UnityEngine;

public class Tooltip_FamilyFame : MonoBehaviour 
{

	void OnPress(bool pressed)
	{
		if (pressed)
		{
			PopupManager.Open<FamilyFameTooltipPopup>();			
		}
		else
		{
			PopupManager.Close<FamilyFameTooltipPopup>();
		}
	}
}
