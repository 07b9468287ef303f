using UnityEngine;

using MasterData;

/// <summary>
/// Main stat plus the two sub stats of one add-on.
/// </summary>
public class GunAddOnStatInfo : MonoBehaviour
{
    public GunAddOnStatInfoCell mainStat;
    public GunAddOnSubStatInfo  subStatGrid;

    /// <summary>
    /// 건 추가옵션 스탯 정보 출력 (업그레이드에 의한 Lock이 반영됨)
    /// </summary>
    /// <param name="gunAddOnID"></param>
    public void UpdateGunAddOnStat( uint gunAddOnID )
    {
        // Level 0 means the owned level is used, so locks follow upgrades.
        mainStat.UpdateStat( new GunAddOnStatInfoData( gunAddOnID, GunAddOnStatNumber.Stat1 ) );
        
        subStatGrid.UpdateGunAddOnSubStat( new GunAddOnStatInfoData[] 
                                          { new GunAddOnStatInfoData( gunAddOnID, GunAddOnStatNumber.Stat2 ), 
            new GunAddOnStatInfoData( gunAddOnID, GunAddOnStatNumber.Stat3 ) } );
    }

    /// <summary>
    /// 건 추가옵션 스텟 정보 출력 (레벨에 의한 Lock 상시반영)
    /// </summary>
    /// <param name="gunAddOnID"></param>
    /// <param name="level"></param>
    public void UpdateChallengeAddonStat( uint gunAddOnID, uint level )
    {
        // Uses a fixed level, so locks come from that level rather than ownership.
        mainStat.UpdateStat( new GunAddOnStatInfoData( gunAddOnID, GunAddOnStatNumber.Stat1, level ) );

        subStatGrid.UpdateGunAddOnSubStat( new GunAddOnStatInfoData[] 
                                          { new GunAddOnStatInfoData( gunAddOnID, GunAddOnStatNumber.Stat2, level ), 
            new GunAddOnStatInfoData( gunAddOnID, GunAddOnStatNumber.Stat3, level ) } );
    }
}
