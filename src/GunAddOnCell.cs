/*
 * A grid cell that owns one lazily instantiated add-on card. It refreshes the card and its
 * indicator when the grid hands it an add-on ID, or when RadioStation broadcasts an update for the
 * same ID. On selection it fills the shared GunAddOnInfo panel and sends OnUnSelectCell to every
 * sibling before highlighting itself.
 */
using UnityEngine;

public class GunAddOnCell : GridCellBase
{
    public GunAddOnCard prefabAddOnCard;
    public GunAddOnInfo gunAddOnInfo;
    public GameObject objectSelect;
    public AddOnIndicator addOnIndicator;

    GunAddOnCard loadedCard = null;

    void OnEnable()
    {
        RadioStation.OnGunAddOnUpdate += GunAddOnUpdate;
    }

    void OnDisable()
    {
        RadioStation.OnGunAddOnUpdate -= GunAddOnUpdate;
    }

    void GunAddOnUpdate( uint id )
    {
        // The null check skips broadcasts that arrive before the grid has assigned any data.
        if( loadedCard != null && loadedCard.masterAddOn.ID == id )
        {
            UpdateCell( id );
        }
    }

    protected override void UpdateCellData( object data )
    {
        // The grid data must be a boxed uint; any other type throws here.
        uint addOnID = (uint)data;

        if( loadedCard == null )
        {
            loadedCard = PluginUtil.Instantiate<GunAddOnCard>( prefabAddOnCard, transform );
        }

        UpdateCell( addOnID );
        OnUnSelectCell();
    }

    void UpdateCell( uint addOnID )
    {
        loadedCard.UpdateMyGunAddOnCard( addOnID, true );
        addOnIndicator.UpdateIndicator( addOnID, false );
    }

    public void OnSelectCell()
    {
        gunAddOnInfo.SetGunAddInfo( loadedCard.masterAddOn.ID, loadedCard.IsMyCard );

        for( int i = 0; i < transform.parent.childCount; ++i )
        {
            Transform child = transform.parent.GetChild( i );
            child.SendMessage( "OnUnSelectCell", SendMessageOptions.DontRequireReceiver );
        }

        objectSelect.SetActive( true );

        SLUD.CheckSavedNewDataAndRemove( DefsReward.RewardType.GUN_ADDON, loadedCard.masterAddOn.ID );
    }

    public void OnUnSelectCell()
    {
        objectSelect.SetActive( false );
    }

}
