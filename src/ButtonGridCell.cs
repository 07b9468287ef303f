using UnityEngine;


public class ButtonGridCell : GridCellBase 
{	
	private ButtonBase _button;

	/// <summary>
	/// Each call creates a new button under this cell, replacing any earlier one.
	/// </summary>
	protected override void UpdateCellData(object data)
	{
		ButtonGridCellData buttonData = data as ButtonGridCellData;

		if (_button != null)
			Destroy(_button.gameObject);
		_button = Instantiate(buttonData.buttonPrefab) as ButtonBase;
		_button.transform.parent = this.transform;
		PluginUtil.InitLocalTransform(_button.transform);

		_button.buttonlabel.text = buttonData.buttonName;
		_button.SetCallback(buttonData.clickCallback);
	}
}
