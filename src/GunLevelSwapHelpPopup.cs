/*
 * Help popup for the gun level swap, with no behaviour beyond PopupBase.
 */
using UnityEngine;

public class GunLevelSwapHelpPopup : PopupBase
{
}
