/*
 * Shows the job level passed to OnOpenEnter, which must be a boxed uint.
 */
using UnityEngine;

public class JobLevelUpPopup : PopupBase {
	public UILabel labelLevel;

	public override void OnOpenEnter (object data, System.Action callback)
	{
		uint level = (uint)data;
		labelLevel.text = level.ToString();
		base.OnOpenEnter (data, callback);
	}
}
