/*
 * Wraps a UI button so that one Action becomes its only click handler; passing null leaves it with
 * no handler.
 */
using UnityEngine;
using System;

public class ButtonBase : MonoBehaviour 
{
	public UIButton button;
	public UILabel buttonlabel;
		
	public void SetCallback(Action callback)
	{
		button.onClick.Clear();

		if(null != callback)
		{
			button.onClick.Add(new EventDelegate(() => { callback(); }));
		}
	}
}
