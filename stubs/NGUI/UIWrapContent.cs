// Stand-in for NGUI: UIWrapContent, which moves children that leave the scroll view to the other end and asks for their new content.
using System.Collections.Generic;
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
	public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

	public int itemSize = 100;
	// Range of real indices an item may wrap to; equal values mean no limit.
	public int minIndex = 0;
	public int maxIndex = 0;
	public OnInitializeItem onInitializeItem;

	readonly List<Transform> mChildren = new List<Transform>();
	UIScrollView mScroll;
	UIPanel mPanel;
	[System.NonSerialized] UIPanel mHooked;
	bool mHorizontal;

	protected void Start()
	{
		SortBasedOnScrollMovement();
	}

	void OnMove(UIPanel panel)
	{
		if (enabled) WrapContent();
	}

	bool CacheScrollView()
	{
		mScroll = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (mScroll == null) return false;
		mPanel = mScroll.panel;
		mHorizontal = mScroll.movement == UIScrollView.Movement.Horizontal;
		if (mPanel != mHooked)
		{
			if (mHooked != null) mHooked.onClipMove -= OnMove;
			if (mPanel != null) mPanel.onClipMove += OnMove;
			mHooked = mPanel;
		}
		return mPanel != null;
	}

	// Orders the children along the scroll direction, lines them up itemSize apart and wraps them.
	public void SortBasedOnScrollMovement()
	{
		if (!CacheScrollView()) return;

		mChildren.Clear();
		Transform trans = transform;
		for (int i = 0; i < trans.childCount; ++i) mChildren.Add(trans.GetChild(i));
		if (mHorizontal) mChildren.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		else mChildren.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));

		for (int i = 0; i < mChildren.Count; ++i)
		{
			Transform t = mChildren[i];
			t.localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
			UpdateItem(t, i);
		}
		WrapContent();
	}

	/// <summary>
	/// Items that wrap stay active in this stub, while NGUI's UIWrapContent also has a cullContent
	/// option that deactivates children lying outside the panel.
	/// </summary>
	void WrapContent()
	{
		if (mPanel == null || mChildren.Count == 0) return;

		float extents = itemSize * mChildren.Count * 0.5f;
		Vector3[] corners = mPanel.worldCorners;
		Transform trans = transform;
		Vector3 center = Vector3.Lerp(trans.InverseTransformPoint(corners[0]), trans.InverseTransformPoint(corners[2]), 0.5f);

		for (int i = 0; i < mChildren.Count; ++i)
		{
			Transform t = mChildren[i];
			if (t == null) continue;
			Vector3 pos = t.localPosition;
			float distance = mHorizontal ? pos.x - center.x : pos.y - center.y;
			float shift;
			if (distance < -extents) shift = extents * 2f;
			else if (distance > extents) shift = -extents * 2f;
			else continue;

			if (mHorizontal) pos.x += shift;
			else pos.y += shift;
			int realIndex = Mathf.RoundToInt((mHorizontal ? pos.x : pos.y) / itemSize);
			if (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex))
			{
				t.localPosition = pos;
				UpdateItem(t, i);
			}
		}
	}

	void UpdateItem(Transform item, int index)
	{
		if (onInitializeItem == null) return;
		int realIndex = Mathf.RoundToInt((mHorizontal ? item.localPosition.x : item.localPosition.y) / itemSize);
		onInitializeItem(item.gameObject, index, realIndex);
	}
}
