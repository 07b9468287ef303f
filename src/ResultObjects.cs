/*
 * Lays out NGUI widgets as a centered grid under pivotWidget. AddWidget activates and reparents
 * each widget and records it, and UpdateWidgetPosition later places the recorded widgets row by
 * row. Clear only empties the list and leaves the widgets where they are.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResultObjects : MonoBehaviour 
{
	public GameObject pivotWidget;	

	public int countColumn;
	public int spaceWidth;
	public int spaceHeight;
	
	private List<UIWidget>	widgets		= new List<UIWidget>();

	public void AddWidget(GameObject objectWidget)
	{
		objectWidget.SetActive(true);
		AddWidget(objectWidget.GetComponent<UIWidget>());
	}

	public void AddWidget(UIWidget widget)
	{
		widgets.Add(widget);
		PluginUtil.AttachGameObject(widget.transform, pivotWidget.transform);
	}

	public void Clear()
	{
		widgets.Clear();
	}


	[ContextMenu("UpdateWidgetPosition")]
	public void UpdateWidgetPosition()
	{
		// Row width is the sum of the first countColumn widths plus one spaceWidth each; e.g.
		// three widgets 100 wide with spacing 10 give x = 330, so each row starts at -165.
		int x = 0;
		for (int i = 0; i < widgets.Count; ++i)
		{
			if(i >= countColumn)
				break;

			x += widgets[i].width + spaceWidth;
		}
		int sposx = - (x / 2);
		int sy = 0;

		for (int i =0; i < widgets.Count; ++i)
		{
			// Each new row returns to the left edge and drops by its first widget's height plus
			// spacing, so the first row already sits below zero.
			if(i % countColumn == 0)
			{
				sposx = - x / 2;
				sy -= (widgets[i].height + spaceHeight);
			}
					
			widgets[i].transform.localPosition = new Vector3(sposx + widgets[i].width / 2, sy, 0);
			sposx = sposx + widgets[i].width + spaceWidth;
		}

	}
}
