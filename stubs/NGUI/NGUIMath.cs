// Stand-in for NGUI: NGUIMath, the layout arithmetic (pivot offsets, widget bounds, wrapped indices).
using UnityEngine;

public static class NGUIMath
{
	public static int RepeatIndex(int val, int max)
	{
		if (max < 1) return 0;
		int r = val % max;
		return r < 0 ? r + max : r;
	}

	// 0..1 from left to right and from bottom to top.
	public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
	{
		Vector2 v = Vector2.zero;
		if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) v.x = 0.5f;
		else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) v.x = 1f;
		if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) v.y = 0.5f;
		else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) v.y = 1f;
		return v;
	}

	public static Bounds CalculateRelativeWidgetBounds(Transform trans)
	{
		return CalculateRelativeWidgetBounds(trans, trans);
	}

	// Bounds of the enabled widgets under content, in the space of relativeTo.
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
	{
		bool found = false;
		Bounds b = new Bounds(relativeTo.InverseTransformPoint(content.position), Vector3.zero);
		UIWidget[] ws = content.GetComponentsInChildren<UIWidget>();
		for (int i = 0; i < ws.Length; ++i)
		{
			if (!ws[i].enabled) continue;
			Vector3[] corners = ws[i].worldCorners;
			for (int j = 0; j < 4; ++j)
			{
				Vector3 p = relativeTo.InverseTransformPoint(corners[j]);
				if (!found)
				{
					b = new Bounds(p, Vector3.zero);
					found = true;
				}
				else b.Encapsulate(p);
			}
		}
		return b;
	}

	// The share of the way a spring of this strength covers in deltaTime.
	internal static float SpringLerp(float strength, float deltaTime)
	{
		if (deltaTime > 1f) deltaTime = 1f;
		return 1f - (float)System.Math.Exp(-strength * deltaTime);
	}
}
