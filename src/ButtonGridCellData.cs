/*
 * Holds what ButtonGridCell needs: the prefab to instantiate, the label text and the click
 * callback.
 */
using System;

public class ButtonGridCellData
{
	public ButtonBase buttonPrefab;
	public string buttonName;
	public Action clickCallback;

	public ButtonGridCellData(ButtonBase prefab, string name, Action callback)
	{
		buttonPrefab = prefab;
		buttonName = name;
		clickCallback = callback;
	}
}
