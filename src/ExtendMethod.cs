using UnityEngine;

public static class ExtendMethod
{
	/// <summary>
	/// Moves panel and the panels under it above every panel of over's hierarchy, keeping their
	/// order among themselves.
	/// </summary>
	public static void SetLayerOver(this UIPanel panel, UIPanel over)
	{
		UIPanel[] panels = panel.GetComponentsInChildren<UIPanel>(true);

		int top = over.depth;
		UIPanel[] overPanels = over.GetComponentsInChildren<UIPanel>(true);
		for (int i = 0; i < overPanels.Length; ++i)
		{
			if (System.Array.IndexOf(panels, overPanels[i]) < 0)
			{
				top = Mathf.Max(top, overPanels[i].depth);
			}
		}

		_ShiftDepth(panels, top + 1 - panel.depth);
	}

	/// <summary>
	/// Moves panel to depth 0, and the panels under it along with it.
	/// </summary>
	public static void SetLayerZero(this UIPanel panel)
	{
		_ShiftDepth(panel.GetComponentsInChildren<UIPanel>(true), -panel.depth);
	}

	static void _ShiftDepth(UIPanel[] panels, int offset)
	{
		for (int i = 0; i < panels.Length; ++i)
		{
			panels[i].depth += offset;
		}
	}
}
