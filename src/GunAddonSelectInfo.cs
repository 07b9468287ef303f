/*
 * Pairs a gun addon master ID with a count, filled through one constructor.
 */
using MasterData;

public struct GunAddonSelectInfo
{
    public uint gun_addon_master_id;
    public uint count;

    public GunAddonSelectInfo(uint addonID, uint donationCount)
    {
        gun_addon_master_id = addonID;
        count = donationCount;
    }
}
