/// <summary>
/// Help popup declaring no members, relying entirely on PopupBase.
/// </summary>
public class HelpPopup_ComFrShip : PopupBase
{
}
