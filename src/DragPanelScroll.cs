/*
 * Turns a list of clipped NGUI panels into swipeable pages. The current page moves with each Drag
 * delta, while the neighbour on the pulled side widens its clip region to match the drag distance.
 * DragEnd then moves firstIndex by one if the page went at least dragDist, or otherwise resets the
 * panels. Every reset goes through InitPanel and _HidePanel, which restore the current page's
 * recorded clip and depth and collapse the others, and page changes update the indicator dots.
 */
using UnityEngine;

public class DragPanelScroll : MonoBehaviour
{
	public UIPanel[] scrollList;
	public DragPanelScrollIndicator indicator;

	UIPanel firstPanel;
	UIPanel leftPanel;
	UIPanel rightPanel;

	int firstIndex;
	float firstOffset;
	float firstSize;
	
	int firstDepth;
	int secondDepth;
	
	public int pageCount;

	/// <summary>
	/// Release threshold in local x units. For example, x = 95 goes to the previous page, x = -95
	/// to the next, and x = -50 snaps back.
	/// </summary>
	float dragDist = 80f;

	void Awake()
	{
		if( scrollList.Length < 2 )
		{
			return;
		}

		_SetPageCount(scrollList.Length);

		firstPanel = GetFirstPanel();
		leftPanel = GetLeftPanel();
		rightPanel = GetRightPanel();

		// The starting panel's clip offset, width and depth are recorded once. _HidePanel restores
		// the current page to these values and gives every other page the right neighbour's depth.
		firstOffset = firstPanel.clipOffset.x;
		firstSize = firstPanel.baseClipRegion.z;

		firstDepth = firstPanel.depth;
		secondDepth = rightPanel.depth;

		for( int i = 0; i < pageCount; ++i )
		{
			_HidePanel(scrollList[i]);
		}
	}

	UIPanel GetFirstPanel()
	{
		return scrollList[firstIndex];
	}

	UIPanel GetLeftPanel()
	{
		int leftIndex = firstIndex - 1;

		// At the first page the left neighbour is clamped to the page itself; GetRightPanel clamps
		// the same way at the last page.
		if (leftIndex < 0)
		{
			leftIndex = 0;
		}

		return scrollList[leftIndex];
	}

	UIPanel GetRightPanel()
	{
		int rightIndex = firstIndex + 1;

		if (rightIndex >= pageCount)
		{
			rightIndex = pageCount - 1;
		}

		return scrollList[rightIndex];
	}

	void InitPanel()
	{
		firstPanel = GetFirstPanel();
		leftPanel = GetLeftPanel();
		rightPanel = GetRightPanel();

		for( int i = 0; i < pageCount; ++i )
		{
			_HidePanel(scrollList[i]);
		}
	}

	void _HidePanel(UIPanel panel)
	{
		if (panel == firstPanel)
		{
			panel.depth = firstDepth;
			panel.clipOffset = new Vector2(firstOffset, firstPanel.clipOffset.y);
			panel.baseClipRegion = new Vector4(firstPanel.baseClipRegion.x, firstPanel.baseClipRegion.y, firstSize, firstPanel.baseClipRegion.w);
		}
		else
		{
			panel.depth = secondDepth;
			panel.clipOffset = new Vector2(0f, panel.clipOffset.y);
			// Non-current pages get a 2-unit-wide clip at offset 0, which keeps them nearly hidden
			// until Drag widens them.
			panel.baseClipRegion = new Vector4(panel.baseClipRegion.x, panel.baseClipRegion.y, 2f, panel.baseClipRegion.w);
		}

		panel.transform.localPosition = Vector3.zero;
	}

	void _PrevPanel()
	{
		firstIndex = firstIndex - 1;
		if (firstIndex < 0)
		{
			firstIndex = 0;
		}

		InitPanel();
		indicator.Select(firstIndex);
	}

	void _NextPanel()
	{
		firstIndex = firstIndex + 1;
		if (firstIndex >= pageCount)
		{
			firstIndex = pageCount - 1;
		}

		InitPanel();
		indicator.Select(firstIndex);
	}

    public void Drag(Vector2 delta)
    {
		float value = firstPanel.transform.localPosition.x + delta.x;
		firstPanel.transform.localPosition = new Vector3(value, firstPanel.transform.localPosition.y, firstPanel.transform.localPosition.z);

		// A positive x means the page is pulled right, revealing the previous page. Drags past
		// either end move the page but reveal nothing.
		if( value > 0f ) // left
		{
			if( firstPanel == scrollList[0] )
			{
				return;
			}

			// The neighbour's clip width equals the drag distance and its offset is half of it.
			// For example, a 60-unit drag shows a 60-wide strip at offset 30.
			leftPanel.clipOffset = new Vector2(firstPanel.transform.localPosition.x / 2f, leftPanel.clipOffset.y);                   
			leftPanel.baseClipRegion = new Vector4(leftPanel.baseClipRegion.x, leftPanel.baseClipRegion.y, firstPanel.transform.localPosition.x, leftPanel.baseClipRegion.w);
		}
		else	// right
		{
			if( firstPanel == scrollList[pageCount - 1] )
			{
				return;
			}
			
			// Shifting by firstSize puts the strip at the far end. For example, x = -60 gives
			// width 60 at offset firstSize - 30.
			rightPanel.clipOffset = new Vector2(firstSize + firstPanel.transform.localPosition.x / 2f, leftPanel.clipOffset.y);
			rightPanel.baseClipRegion = new Vector4(leftPanel.baseClipRegion.x, leftPanel.baseClipRegion.y, -firstPanel.transform.localPosition.x, leftPanel.baseClipRegion.w);
		}
	}

	public void DragEnd()
	{
		if( firstPanel.transform.localPosition.x >= dragDist )
		{
			_PrevPanel();
			return;
		}
		else if( firstPanel.transform.localPosition.x <= -dragDist )
		{
			_NextPanel();
			return;
		}

		InitPanel();
	}

	void _SetPageCount(int count)
	{
		if( count <= scrollList.Length )
		{
			pageCount = count;
			indicator.Init(pageCount);
		}
	}

	/// <summary>
	/// Ignored if count exceeds the list length. Otherwise it rebuilds the dots, returns to the
	/// first page and resets the panels, which _SetPageCount does not do.
	/// </summary>
	public void SetPageCount(int count)
	{
		if (count <= scrollList.Length)
		{
			pageCount = count;
			indicator.Init(pageCount);
			firstIndex = 0;
			InitPanel();
		}
	}
}
