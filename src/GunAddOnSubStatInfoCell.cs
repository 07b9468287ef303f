/*
 * A grid cell that forwards its data, cast to GunAddOnStatInfoData, to the wrapped stat cell.
 */
using UnityEngine;

public class GunAddOnSubStatInfoCell : GridCellBase
{
    public GunAddOnStatInfoCell statInfoCell;

    protected override void UpdateCellData( object data )
    {
        statInfoCell.UpdateStat( data as GunAddOnStatInfoData );
    }
}
