/*
 * A grid that rebuilds all its cells from an array of sub-stat data.
 */
using UnityEngine;

public class GunAddOnSubStatInfo : GridBase
{
    public void UpdateGunAddOnSubStat( GunAddOnStatInfoData[] subStats )
    {
        ClearChilds();
        AddCells( subStats );
    }
}
