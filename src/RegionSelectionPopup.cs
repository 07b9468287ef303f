using System.Linq;
using MAFIA;
using UnityEngine;

public class RegionSelectionPopup : PopupBase
{
    public UIWrapContent wrapContent;

    private RegionSelectionPopupData _curData;

    private MasterData.MasterFamilyRegion[] _regions;

    public override void OnOpenEnter(object data, System.Action callback)
    {
        _curData = data as RegionSelectionPopupData;

        _regions = MasterTable.Instance.master_family_local.OrderBy(x => x.Order).ToArray();
        // Indices run from minus the last array index up to zero, so the handler takes the absolute
        // value to index the regions.
        wrapContent.minIndex = -(_regions.Length - 1);
        wrapContent.maxIndex = 0;

        wrapContent.onInitializeItem = OnInitialzeItem;

        base.OnOpenEnter(data, callback);
    }

    public void OnInitialzeItem(GameObject cell, int index, int realIndex)
    {
        int idx = 0;
        RegionCell inst = cell.GetComponent<RegionCell>();
        if(null != inst)
        {
            idx = Mathf.Abs(realIndex);
            // An index past the end of the array is left as it is.
            if(idx < _regions.Length)
            {
                inst.UpdateUI(_regions[idx]);
            }
        }
    }

    public void OnSelectCell(RegionCell selected)
    {
        if(_curData != null && _curData.selected != null)
        {
            // The callback is optional; the popup closes whether or not it is set.
            _curData.selected(selected.familyRegion);
        }

        Close();
    }
}

public class RegionSelectionPopupData
{
    public System.Action<MasterData.MasterFamilyRegion> selected;

    public RegionSelectionPopupData(System.Action<MasterData.MasterFamilyRegion> select)
    {
        selected = select;
    }
}
