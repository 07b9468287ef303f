// Stand-in for NGUI: AnimatedWidget, a width an animation would drive that is copied to the object's widget.
using UnityEngine;

public class AnimatedWidget : MonoBehaviour
{
	public float width = 1f;

	UIWidget mWidget;

	protected void OnEnable()
	{
		mWidget = GetComponent<UIWidget>();
		LateUpdate();
	}

	protected void LateUpdate()
	{
		if (mWidget != null) mWidget.width = Mathf.RoundToInt(width);
	}
}
