// Stand-in for NGUI: UIGrid, which lays out its active children in cells of a fixed size, row by row or column by column.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public delegate void OnReposition();

	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	/// <summary>
	/// NGUI also sorts Alphabetic, Horizontal and Vertical; here only Custom with onCustomSort
	/// reorders, and otherwise the transform's child order stands.
	/// </summary>
	public enum Sorting
	{
		None,
		Custom,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public OnReposition onReposition;
	public System.Comparison<Transform> onCustomSort;

	protected void Start()
	{
		Reposition();
	}

	List<Transform> GetChildList()
	{
		Transform trans = transform;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < trans.childCount; ++i)
		{
			Transform t = trans.GetChild(i);
			if (t.gameObject.activeSelf) list.Add(t);
		}
		if (sorting == Sorting.Custom && onCustomSort != null) list.Sort(onCustomSort);
		return list;
	}

	public void AddChild(Transform trans)
	{
		if (trans == null) return;
		trans.parent = transform;
		ResetPosition(GetChildList());
	}

	public bool RemoveChild(Transform t)
	{
		List<Transform> list = GetChildList();
		if (!list.Remove(t)) return false;
		ResetPosition(list);
		return true;
	}

	public void Reposition()
	{
		ResetPosition(GetChildList());
		if (onReposition != null) onReposition();
	}

	void ResetPosition(List<Transform> list)
	{
		int x = 0;
		int y = 0;
		for (int i = 0; i < list.Count; ++i)
		{
			Transform t = list[i];
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, z)
				: new Vector3(cellWidth * y, -cellHeight * x, z);
			if (maxPerLine > 0 && ++x >= maxPerLine)
			{
				x = 0;
				++y;
			}
		}
	}
}
