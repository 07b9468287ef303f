/*
 * Builds the add-on grid from either the user's owned add-ons or every master add-on. It sorts the
 * list, fills the grid and selects the first cell. This rebuild runs on enable and whenever the
 * owned-only toggle flips.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Singleton;

public class GunAddOnList : MonoBehaviour
{
    public GridBase gridAddOn;
    public GameObject objectCheckMyAddon;

    private bool _onlyMyAddOns = false;

    /// <summary>
    /// Sort comparer: the owned/unowned result from DefsCompare.CompareBool decides first. Ties
    /// between two owned add-ons use their WAS_GunAddOn comparison; ties between two unowned ones
    /// compare their level 1 master rows.
    /// </summary>
    private int _CompareGunAddOn( uint first, uint second )
    {
        MasterData.WAS_GunAddOn fgun = Singleton<LocalUserData>.Instance.GetGunAddOn( first );
        MasterData.WAS_GunAddOn sgun = Singleton<LocalUserData>.Instance.GetGunAddOn( second );

        int result = DefsCompare.CompareBool( null != fgun, null != sgun );

        if( 0 == result )
        {
            if( null != fgun && null != sgun )
            {
                result = fgun.CompareAddOn( sgun );
            }
            else
            {
                MasterData.MasterGunAddOn ffgun = MasterTable.Instance.GetMasterGunAddOn( first, 1 );
                MasterData.MasterGunAddOn ssgun = MasterTable.Instance.GetMasterGunAddOn( second, 1 );
                
                result = ffgun.CompareAddOn( ssgun );
            }
        }

        return result;
    }

    void OnEnable()
    {
        UpdateMyAddOnList();
    }

    void UpdateMyAddOnList()
    {
        List<uint> list = null;

        if( _onlyMyAddOns )
        {
            list = Singleton<LocalUserData>.Instance.gun_addon.Select( v => v.gun_addon_master_id ).ToList();
        }
        else
        {
            list = MasterTableClassified.Instance.master_gunaddon_classified.Select( v => v.Key ).ToList();
        }

        objectCheckMyAddon.SetActive( _onlyMyAddOns );
        list.Sort( _CompareGunAddOn );

        gridAddOn.ClearChilds();
        gridAddOn.AddCells( list );
        // Selecting the first cell fills the info panel through GunAddOnCell.OnSelectCell; an
        // empty list selects nothing.
        SelectFirstCell();
    }

    void SelectFirstCell()
    {
        if( gridAddOn.cellList.Count > 0 )
        {
            gridAddOn.cellList[0].SendMessage( "OnSelectCell", SendMessageOptions.DontRequireReceiver );
        }
    }

    public void OnClickMyAddOns()
    {
        _onlyMyAddOns = !_onlyMyAddOns;

        UpdateMyAddOnList();
    }
}
