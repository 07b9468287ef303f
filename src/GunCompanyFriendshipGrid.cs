/*
 * Rebuilds the list of friendship levels from the given array and marks its first cell as
 * selected.
 */
using UnityEngine;

public class GunCompanyFriendshipGrid : GridBase
{
	public void InitList(MasterData.MasterGunCompanyFriendShip[] friendshipList)
	{
		ClearChilds();

		AddCells(friendshipList);

		cellList[0].SendMessage("Select", true, SendMessageOptions.DontRequireReceiver );
	}
}
