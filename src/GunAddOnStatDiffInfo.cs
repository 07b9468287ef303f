/*
 * Renders one level of an add-on: the level label, then up to three stat lines from the master row
 * for that ID and level. It hides each empty stat slot, and hides all three lines if the row is
 * missing.
 */
using UnityEngine;

public class GunAddOnStatDiffInfo : MonoBehaviour
{
    public UILabel  labelLevel;
    public UILabel  labelStatInfo1;
    public UILabel  labelStatInfo2;
    public UILabel  labelStatInfo3;

    public void UpdateGunAddOn( uint addOnID, uint addOnLevel )
    {
        // The level label is set before the lookup, so it still shows when the row is missing.
        labelLevel.text = Localization.Format( "Code_Level_No_Dot", addOnLevel );

        MasterData.MasterGunAddOn addOn = MasterTable.Instance.GetMasterGunAddOn( addOnID, addOnLevel );

        if( addOn == null )
        {
            MafiaDebug.Debug.LogErrorFormat( "GunAddOnStatDiffInfo - Invalid AddOn {0}:ID, {1}:Level", addOnID, addOnLevel );
            labelStatInfo1.gameObject.SetActive( false );
            labelStatInfo2.gameObject.SetActive( false );
            labelStatInfo3.gameObject.SetActive( false );
            return;
        }

        _UpdateStat( addOn, GunAddOnStatNumber.Stat1, labelStatInfo1 );
        _UpdateStat( addOn, GunAddOnStatNumber.Stat2, labelStatInfo2 );
        _UpdateStat( addOn, GunAddOnStatNumber.Stat3, labelStatInfo3 );
    }

    void _UpdateStat( MasterData.MasterGunAddOn masterAddOn, GunAddOnStatNumber statNumber, UILabel statLabel )
    {
        // Empty stat slots are hidden, so an add-on with two stats shows only two lines.
        if( masterAddOn.IsEmptyStat( statNumber ) )
        {
            statLabel.gameObject.SetActive( false );
        }
        else
        {
            statLabel.gameObject.SetActive( true );
            statLabel.text = string.Format( "{0} {1}", masterAddOn.GetStatName( statNumber ),
                                           masterAddOn.GetStatValueString( statNumber ) );
        }
    }
}
