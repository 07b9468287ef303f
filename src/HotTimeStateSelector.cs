/*
 * On enable, selects state 1 when any hot time is open and state 0 otherwise.
 */
using UnityEngine;

public class HotTimeStateSelector : MonoBehaviour 
{
	public ObjectSelector selectorHotTime;
	
	private void OnEnable()
	{
		var hotTimeList = MasterTable.Instance.GetOpendHotTime();

		if ( null == hotTimeList || hotTimeList.Length == 0 )
		{
			selectorHotTime.Select(0);
		}
		else
		{
			selectorHotTime.Select(1);
		}
	}
}
