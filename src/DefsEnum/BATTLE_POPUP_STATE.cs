/*
 * Battle popup states for three PVP modes, valued 0 to 2 in order.
 */
namespace DefsEnum
{
	public enum BATTLE_POPUP_STATE
	{
		PVP,
		PVP_Friendly,
		PVP_FamilyFriendly,
	}
}
