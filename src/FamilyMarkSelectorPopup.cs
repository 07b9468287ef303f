/*
 * Lists the master family marks in a grid and, when a cell reports a mark ID, forwards it to the
 * FamilyInfoPopup given as open data, then closes. SkipWhile drops only leading ID-0 rows; later
 * ID-0 rows stay.
 */
using UnityEngine;

using System.Linq;


public class FamilyMarkSelectorPopup : PopupBase
{
	public UIScrollView scrollView;
	public GridBase		familyMarkGrid;

	public FamilyInfoPopup _curFamilyInfoPopup;
	
	public override void OnOpenEnter(object data, System.Action callback)
	{
		_curFamilyInfoPopup = data as FamilyInfoPopup;
		
		scrollView.ResetPosition();
		
		var mark_list = MasterTable.Instance.master_family_mark.SkipWhile(x => x.ID == 0).ToArray();
		
		familyMarkGrid.ClearChilds();
		familyMarkGrid.AddCells(mark_list.Select(x => new FamilyMarkGridCellData(x, UpdateFamilyMark)).ToArray());
		
		base.OnOpenEnter(data, callback);
	}

	public void UpdateFamilyMark(uint id)
	{
		if (null != _curFamilyInfoPopup)
			_curFamilyInfoPopup.UpdateFamilyMark(id);

		Close();	
	}
}
