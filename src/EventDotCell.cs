/*
 * Grid cell for one carousel dot: true selects selector option 1, false option 0.
 */
using UnityEngine;

public class EventDotCell : GridCellBase
{
    public ObjectSelector selector;

    protected override void UpdateCellData(object data)
    {
        bool selected = (bool)data;
		if(selected)
		{
			selector.Select (1);
		}
		else
		{
			selector.Select (0);
		}

    }
}
