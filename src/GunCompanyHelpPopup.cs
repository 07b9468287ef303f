/*
 * Help popup with no behaviour beyond PopupBase.
 */
using UnityEngine;

public class GunCompanyHelpPopup : PopupBase
{

}
