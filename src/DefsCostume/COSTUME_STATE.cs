/*
 * Costume states valued 0 to 3 in order, from LockedByLeague to Equipped.
 */
namespace DefsCostume
{
	public enum COSTUME_STATE
	{
		LockedByLeague,
		UnLocked,
		Purchased,
		Equipped,
	}
}
