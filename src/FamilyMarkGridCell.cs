/*
 * Grid cell that shows one master family mark icon and, when pressed, passes that mark's ID to the
 * callback given in its data.
 */
using UnityEngine;
using MasterData;
using Singleton;

public class FamilyMarkGridCell : GridCellBase
{
    public UITexture markTexture;

    FamilyMarkGridCellData _curData;

    protected override void UpdateCellData(object data)
    {
        _curData = data as FamilyMarkGridCellData;
        markTexture.mainTexture = ResourceManager.Instance.LoadAsset<Texture>(_curData.masterFamilyMark.Icon_AssetBundleName, _curData.masterFamilyMark.Icon, LoadedAssetType.GunBase);
    }

    public void SelectCell()
    {
        // Without a callback, pressing does nothing.
        if(_curData.selectCell != null)
        {
            _curData.selectCell(_curData.masterFamilyMark.ID);
        }
    }
}

/// <summary>
/// Pairs the master mark with the selection callback that receives its ID.
/// </summary>
public class FamilyMarkGridCellData
{
    public MasterData.MasterFamilyMark masterFamilyMark;
    public System.Action<uint> selectCell;

    public FamilyMarkGridCellData(MasterData.MasterFamilyMark mark, System.Action<uint> select)
    {
        masterFamilyMark = mark;
        selectCell = select;
    }
}
