/*
 * Grid cell that exposes a button and ignores the data passed to it.
 */
using UnityEngine;

public class EquipPresetButtonCell : GridCellBase
{
	public UIButton button;

	protected override void UpdateCellData(object data)
	{
	}
}
