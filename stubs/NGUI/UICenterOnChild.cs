// Stand-in for NGUI: UICenterOnChild, which springs the scroll view so the child nearest the view's centre sits in it.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	public OnCenterCallback onCenter;

	UIScrollView mScrollView;

	protected void OnEnable()
	{
		Recenter();
	}

	public void Recenter()
	{
		if (mScrollView == null) mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (mScrollView == null || mScrollView.panel == null) return;
		UIPanel panel = mScrollView.panel;

		Vector3[] corners = panel.worldCorners;
		Vector3 center = (corners[0] + corners[2]) * 0.5f;
		Transform closest = null;
		float min = float.MaxValue;
		Transform trans = transform;
		for (int i = 0; i < trans.childCount; ++i)
		{
			Transform t = trans.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			float sqr = (t.position - center).sqrMagnitude;
			if (sqr < min)
			{
				min = sqr;
				closest = t;
			}
		}
		if (closest == null) return;

		Transform panelTrans = panel.cachedTransform;
		Vector3 offset = panelTrans.InverseTransformPoint(closest.position) - panelTrans.InverseTransformPoint(center);
		// NGUI drops an axis only where the view can't move along it, so an Unrestricted view
		// centres on both axes; here one axis is always dropped.
		if (mScrollView.movement == UIScrollView.Movement.Horizontal) offset.y = 0f;
		else offset.x = 0f;
		offset.z = 0f;

		SpringPanel.Begin(panel.gameObject, panelTrans.localPosition - offset, springStrength);
		if (onCenter != null) onCenter(closest.gameObject);
	}
}
