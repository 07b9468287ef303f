/*
 * Draws one family tab button from its cell data, optionally with a red-dot badge. It forwards
 * clicks to the owning grid, which then enables or disables each button through ButtonEnable.
 */
using UnityEngine;

public class FamilyTabButtonCell : GridCellBase {
	public UILabel categoryLabel;
	public UIButton categoryButton;
	public GameObject alramPivot;

	private FamilyTabButtonGridCellData _cellData = null;
	private FamilyRedDot _loadedRedDot = null;

	public MAFIA.Family.FamilyTab Category {
		get { return _cellData.tabCategory; }
	}

	protected override void UpdateCellData(object data) {
		_cellData = data as FamilyTabButtonGridCellData;
		// The badge is created once per cell and kept; later data without a prefab does not remove
		// it.
		if(null == _loadedRedDot && null != _cellData.prefabRedDot) {
			_loadedRedDot = GameObject.Instantiate(_cellData.prefabRedDot) as FamilyRedDot;
			_loadedRedDot.transform.parent = alramPivot.transform;
			PluginUtil.InitLocalTransform(_loadedRedDot.transform);
		}

		categoryLabel.text = _cellData.tabName;
		ButtonEnable(true);
	}

	public void OnSelectTab() {
		_cellData.tabButtonGrid.OnSelectTab(Category);
	}

	public void ButtonEnable(bool value) {
		categoryButton.isEnabled = value;
		// The badge is hidden while the button is disabled, which the grid does for the selected
		// tab.
		if(null != _loadedRedDot) {
			_loadedRedDot.gameObject.SetActive(value);
		}
	}
}
