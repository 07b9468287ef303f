// Stand-in for NGUI: UITable, which lays out its active children in columns sized by their widgets' bounds plus padding.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	// 0 puts every child in one row.
	public int columns = 0;
	public Vector2 padding = Vector2.zero;

	protected void Start()
	{
		Reposition();
	}

	public void Reposition()
	{
		Transform trans = transform;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < trans.childCount; ++i)
		{
			Transform t = trans.GetChild(i);
			if (t.gameObject.activeSelf) list.Add(t);
		}
		if (list.Count == 0) return;

		int cols = columns > 0 ? columns : list.Count;
		int rows = (list.Count + cols - 1) / cols;
		Bounds[] bounds = new Bounds[list.Count];
		float[] colWidth = new float[cols];
		float[] rowHeight = new float[rows];
		for (int i = 0; i < list.Count; ++i)
		{
			bounds[i] = NGUIMath.CalculateRelativeWidgetBounds(list[i]);
			colWidth[i % cols] = Mathf.Max(colWidth[i % cols], bounds[i].size.x);
			rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], bounds[i].size.y);
		}

		float xOffset = 0f;
		float yOffset = 0f;
		for (int i = 0; i < list.Count; ++i)
		{
			int col = i % cols;
			Bounds b = bounds[i];
			Vector3 pos = list[i].localPosition;
			pos.x = xOffset + padding.x - b.min.x;
			// Each child sits at its cell's top-left and rows stack downward only; NGUI can align
			// children within cells and stack rows upward.
			pos.y = -(yOffset + padding.y) - b.max.y;
			list[i].localPosition = pos;

			xOffset += colWidth[col] + padding.x * 2f;
			if (col == cols - 1)
			{
				xOffset = 0f;
				yOffset += rowHeight[i / cols] + padding.y * 2f;
			}
		}
	}
}
