using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UIButton 에 비활성 버튼이 추가됨.
/// 비활성 버튼인 경우 OnClick 시 OnDisableClick이 호출됨. 
/// </summary>
public class DisableButton : UIButton
{
	/// <summary>
	/// Runs instead of onClick when the button is clicked while disabled.
	/// </summary>
	public List<EventDelegate> onDisableClick = new List<EventDelegate>();

	public override bool isEnabled
	{
		get
		{
			return mState != State.Disabled;
		}
		set
		{
			// Unlike UIButton, disabling keeps the collider, so clicks still arrive and can reach
			// onDisableClick.
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	protected override void OnClick()
	{
		// Guards against re-entry while a click handler is running.
		if (current == null)
		{
			current = this;

			if (isEnabled)
			{
				EventDelegate.Execute(onClick);
			}
			else
			{
				EventDelegate.Execute(onDisableClick);
			}
			current = null;
		}
	}
}
