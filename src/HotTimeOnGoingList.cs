/*
 * Shows the given hot times in a grid. A null or empty list selects state 0 and empties the grid;
 * any other list selects state 1 and adds one cell per entry.
 */
using UnityEngine;


public class HotTimeOnGoingList : MonoBehaviour
{
	public GridBase			gridHotTime;
	public ObjectSelector	selectorState;

	public void Init( MasterData.MasterHotTime[] hotTimeList )
	{
		_UpdateHotTimeList(hotTimeList);
	}

	protected virtual void _UpdateHotTimeList( MasterData.MasterHotTime[] hotTimeList )
	{
		if( null == hotTimeList || hotTimeList.Length == 0 )
		{
			selectorState.Select(0);
			gridHotTime.ClearChilds();
		}
		else
		{
			selectorState.Select(1);

			gridHotTime.ClearChilds();
			gridHotTime.AddCells<MasterData.MasterHotTime>( hotTimeList );
		}
	}	
}
