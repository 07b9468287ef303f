/*
 * Identifies one stat of one add-on, with an optional level. When that level is above zero, the
 * stat cell reads the master table at that level instead of the user's owned add-on.
 */
using UnityEngine;

public class GunAddOnStatInfoData
{
    public uint gunAddOnID;
    public GunAddOnStatNumber statNumber;
    public uint challegeAddonLevel;

    public GunAddOnStatInfoData( uint addOn, GunAddOnStatNumber stat, uint level = 0 )
    {
        gunAddOnID = addOn;
        statNumber = stat;
        challegeAddonLevel = level;
    }

    public string GetToolTipMsg()
    {
        if( statNumber == GunAddOnStatNumber.Stat1 )
        {
            return Localization.Get( "Label_AddOn_Main_Skil_ToolTip" );
        }

        return Localization.Get( "Label_AddOn_Sub_Skil_ToolTip" );
    }

    public bool IsChallenge
    {
        get
        {
            return 0 < challegeAddonLevel;
        }
    }
}
