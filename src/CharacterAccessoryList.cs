/*
 * A grid of accessory ids for one character category. It draws either the user's owned accessories
 * or every classified master accessory, switched by a toggle. The list is sorted with owned
 * entries first, rebuilt, and its first cell selected; a single marker object is moved onto the
 * selected cell.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using MasterData;

public class CharacterAccessoryList : GridBase
{
	public GameObject objectSelect;
	public GameObject objectCheckMyAcc;

	private uint _currentCategory;
	private bool _onlyMyAcc;


	#region Compare
	private int _CompareAcc(uint first, uint second)
	{
		var firstAcc_MyAccInfo = Singleton<LocalUserData>.Instance.GetCharacterAccessory(first);
		var secondAcc_MyAccInfo = Singleton<LocalUserData>.Instance.GetCharacterAccessory(second);
		int result = DefsCompare.CompareBool(firstAcc_MyAccInfo != null, secondAcc_MyAccInfo != null);
		if(result != 0)
			return result;	// 보유 악세서리가 우선한다.

		// When only one entry is owned, the method has already returned, so the else branch
		// compares two unowned entries using level-1 master data.
		if(firstAcc_MyAccInfo != null && secondAcc_MyAccInfo != null)
		{
			return firstAcc_MyAccInfo.CompareAccessory( secondAcc_MyAccInfo );
		}
		else
		{
			// idMaster 악세서리로 비교
			MasterAcc firstAccMaster = MasterTable.Instance.GetMasterAccessory(first, 1);
			MasterAcc secondAccMaster = MasterTable.Instance.GetMasterAccessory(second, 1);
			return firstAccMaster.CompareAccessory( secondAccMaster );
		}
	}
	#endregion

	private void ClearCells()
	{
		// The marker is moved back to the panel before the cells are cleared so it is not among
		// the children removed.
		PluginUtil.AttachGameObject(objectSelect.transform, Panel.transform);
		objectSelect.SetActive(false);
		this.ClearChilds();
	}

	public void UpdateList(uint characterCategory)
	{
		_currentCategory = characterCategory;

		// Source: From LocalUserData
		List<uint> accessoryList = null;
		if(_onlyMyAcc)
		{
			accessoryList = Singleton<LocalUserData>.Instance.acc.Where(v => v.MasterData.CharacterID_TCharacter_CharacterID == _currentCategory).Select(v => v.MasterData.ID).ToList();
		}
		else
		{
			accessoryList = MasterTableClassified.Instance.master_acc_classified.Keys.Where(v => v.CharacterCategory == _currentCategory).Select(v => v.ID).ToList();
		}

		// The sort runs before the cells are rebuilt, so cell order follows _CompareAcc.
		accessoryList.Sort(_CompareAcc);
		objectCheckMyAcc.SetActive(_onlyMyAcc);
		ClearCells();
		this.AddCells<uint>(accessoryList);
		// With an empty list, no cell is selected and the marker stays hidden.
		SelectFirstCell();
	}

	void _SelectCell(GridCellBase cell)
	{
		if (cell == null)
		{
			return;
		}

		PluginUtil.AttachGameObject(objectSelect.transform, cell.transform);
		objectSelect.SetActive(true);
	}

	#region UI Event Handler
	private void SelectFirstCell()
	{
		if(cellList.Count > 0)
			cellList[0].ProcessGridCellEvent(GridCellEvent.Select);
	}

	public override void ProcessGridBaseEvent(GridCellBase cell, GridBaseEvent gridEvent)
	{
		switch (gridEvent)
		{
			case GridBaseEvent.Select:
				_SelectCell(cell);
				break;
		}
	}

	public void OnClickMyAcc()
	{
		// Flips between owned-only and all accessories and rebuilds the current category.
		_onlyMyAcc = !_onlyMyAcc;
		UpdateList(_currentCategory);
	}
	#endregion	// UI Event Handler
}
