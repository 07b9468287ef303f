/*
 * Grid cell for the add-on picker. It lazily creates a card and a stat view, then fills them and
 * the name label from the owned add-on the cell data points to. On selection it reports itself and
 * that add-on back to the popup stored in the data.
 */
using UnityEngine;

public class GunAddOnSelectCell : GridCellBase
{
    public UILabel              labelAddonName;
    public GunAddOnCard         prefabAddOnCard;
    public GunAddOnStatInfo     prefabAddOnStat;
    public Transform            pivotAddOnCard;
    public Transform            pivotAddOnStat;

    GunAddOnCard      loadedAddOnCard = null;
    GunAddOnStatInfo  loadedAddOnStat = null;

    GunAddOnSelectCellData      _cellData = null;

    protected override void UpdateCellData( object data )
    {
        _InitPrefab();

        // The data must be GunAddOnSelectCellData; any other type makes _cellData null, and the
        // next line throws.
        _cellData = data as GunAddOnSelectCellData;
        labelAddonName.text = _cellData.AddOn.GetAddOnName();
        loadedAddOnCard.UpdateMyGunAddOnCard( _cellData.AddOn, true );
        loadedAddOnStat.UpdateGunAddOnStat( _cellData.AddOn.gun_addon_master_id );
    }

    void _InitPrefab()
    {
        if( loadedAddOnCard == null )
        {
            loadedAddOnCard = PluginUtil.Instantiate<GunAddOnCard>( prefabAddOnCard, pivotAddOnCard );
        }

        if( loadedAddOnStat == null )
        {
            loadedAddOnStat = PluginUtil.Instantiate<GunAddOnStatInfo>( prefabAddOnStat, pivotAddOnStat );
        }
    }

    public void OnSelectCell()
    {
        _cellData.AddOnSelectPopup.OnSelectAddOnCell( this, _cellData.AddOn );
    }
}
