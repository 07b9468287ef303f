/*
 * Displays one add-on stat described by a GunAddOnStatInfoData. It takes the master row from the
 * challenge level if one is set, else from the user's owned add-on, else from level 1. It then
 * hides itself for an empty stat, or shows the stat's name and value. If the unlock level is above
 * the row's level, it instead greys the name and shows that level. It also opens or closes a
 * tooltip whose text depends on whether this is the main stat.
 */
using UnityEngine;
using Singleton;

public class GunAddOnStatInfoCell : MonoBehaviour
{
    public UILabel      labelStatName;
    public UILabel      labelStatValue;
    public UILabel      labelLockLevel;
    public UILabel      labelSubStatNumber;

    public GameObject   objectLock;

    public Color        colorLock;
    public Color        colorUnLock;

    private GunAddOnStatInfoData _statData = null;

    public void UpdateStat( GunAddOnStatInfoData data )
    {
        _statData = data;

        _UpdateCell();
    }

    void _UpdateCell()
    {
        MasterData.MasterGunAddOn masterAddOn = null;

        if( _statData.IsChallenge )
        {
            masterAddOn = MasterTable.Instance.GetMasterGunAddOn( _statData.gunAddOnID, _statData.challegeAddonLevel );
        }
        else
        {
            MasterData.WAS_GunAddOn addOn = Singleton<LocalUserData>.Instance.GetGunAddOn( _statData.gunAddOnID );

            if( addOn == null )
            {
                // Unowned add-ons are shown as at level 1, so any stat unlocking above level 1
                // appears locked.
                masterAddOn = MasterTable.Instance.GetMasterGunAddOn( _statData.gunAddOnID, 1 );
            }
            else
            {
                masterAddOn = addOn.MasterData;
            }
        }

        if( masterAddOn.IsEmptyStat( _statData.statNumber ) )
        {
            gameObject.SetActive( false );
            return;
        }

        labelStatName.text = masterAddOn.GetStatName( _statData.statNumber );
        labelStatValue.text = masterAddOn.GetStatValueString( _statData.statNumber );

        uint level = masterAddOn.GetStatUnLockLevel( _statData.statNumber );

        // For example, a stat unlocking at level 5 on a level 3 row is locked and shows Code_Level
        // with 5 instead of its value.
        if( level > masterAddOn.Level )
        {
            // 잠금
            labelStatName.color = colorLock;
            objectLock.SetActive( true );
            labelLockLevel.text = Localization.Format( "Code_Level", level );
            labelStatValue.gameObject.SetActive( false );
        }
        else
        {
            // 해제
            labelStatName.color = colorUnLock;
            objectLock.SetActive( false );
            labelStatValue.gameObject.SetActive( true );
        }

        if( labelSubStatNumber != null )
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // Appends (int)statNumber - 1 letters I, so the count follows the enum's numeric
            // value.
            for( int i = 0; i < (int)_statData.statNumber - 1; ++i )
            {
                sb.Append( "I" );
            }

            labelSubStatNumber.text = sb.ToString();
        }
    }

    public void OnShowToolTip()
    {
        PopupManager.Open<TooltipPopup>( new TooltipPopupData( _statData.GetToolTipMsg(), transform.position, NGUIText.Alignment.Center ), null, null, true );
    }

    public void OnHideToolTip()
    {
        PopupManager.Close<TooltipPopup>();
    }
}
