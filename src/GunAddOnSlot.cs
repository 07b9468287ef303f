/*
 * One add-on slot on a gun, shown in one of three states: locked with its unlock level, empty, or
 * holding a lazily created add-on card. Lock and emptiness are read back from which child objects
 * are active rather than stored separately. Select mode controls the highlight for unlocked slots.
 */
using UnityEngine;

public class GunAddOnSlot : MonoBehaviour
{
    public GunAddOnCard prefabAddOnCard;
    public GameObject       objectLock;
    public GameObject       objectSelect;
    public UILabel          labelLockLevel;
    
    GunAddOnCard loadedAddOnCard = null;
    
    bool _slotSelectMode = false;

    public bool IsLock
    {
        get
        {
            return objectLock.activeSelf;
        }
    }
    
    public bool IsEmpty
    {
        get
        {
            // A locked slot also reports empty, so IsEmpty is true for locked, never-filled and
            // zero-ID slots.
            if( IsLock )
                return true;
            
            if( loadedAddOnCard == null )
                return true;
            
            return !loadedAddOnCard.gameObject.activeSelf;
        }
    }

    public void SetGunAddOn( uint addOnID )
    {
        objectLock.SetActive( false );
        InitAddOnCard();

        // ID 0 means no add-on: the card is hidden, which is what IsEmpty checks.
        if( addOnID == 0 )
        {
            loadedAddOnCard.gameObject.SetActive( false );
        }
        else
        {
            loadedAddOnCard.gameObject.SetActive( true );
            loadedAddOnCard.UpdateMyGunAddOnCard( addOnID, true );
        }

        _UpdateUnlock();
    }
    
    /// <summary>
    /// Hides the card and the highlight, so a locked slot is never shown selected, even in select
    /// mode.
    /// </summary>
    public void SetLock( uint lockLevel )
    {
        InitAddOnCard();
        loadedAddOnCard.gameObject.SetActive( false );
        objectLock.SetActive( true );
        objectSelect.SetActive( false );
        labelLockLevel.text = Localization.Format( "Code_Level", lockLevel );
    }
    
    void _UpdateUnlock()
    {
        objectSelect.SetActive( _slotSelectMode && !objectLock.activeSelf );
    }
    
    public void SetSelectMode( bool slotSelectMode )
    {
        _slotSelectMode = slotSelectMode;
        
        if( _slotSelectMode )
        {
            _UpdateUnlock();
        }
    }

    void InitAddOnCard()
    {
        if( loadedAddOnCard == null )
        {
            loadedAddOnCard = PluginUtil.Instantiate<GunAddOnCard>( prefabAddOnCard, transform );
        }
    }
}
