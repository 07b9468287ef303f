/*
 * UIButton whose enabled setter also tells every UIDisableLabelReposition under it to switch its
 * disabled state; its OnDisable override does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITabButton : UIButton
{
	List<UIDisableLabelReposition> _labels = new List<UIDisableLabelReposition>();

	public void Awake()
	{
		// Collected once in Awake; labels added later are not updated.
		_labels.AddRange(GetComponentsInChildren<UIDisableLabelReposition>());
	}

	protected override void OnDisable()
	{

	}

	public override bool isEnabled
	{
		get
		{
			return base.isEnabled;
		}
		set
		{
			if(!value)
			{
				base.isEnabled = false;
				for(int i = 0, count = _labels.Count; i < count; i++)
				{
					_labels[i].SetDisable(true);
				}
			}
			else
			{
				base.isEnabled = true;
				for(int i = 0, count = _labels.Count; i < count; i++)
				{
					_labels[i].SetDisable(false);
				}
			}
		}
	}
}
