/*
 * League star box reward row keyed by LeagueID, pairing a gem reward with gun gacha settings:
 * pool, rarity control, per-rarity caps and guaranteed rare and epic counts.
 */
namespace MasterData
{
    [System.Serializable]
    public class MasterLeagueStarBoxReward
    {
        public uint LeagueID;
        public uint RewardGem;
        public uint RewardGunCount;
        public uint GachaPoolID;
        public uint GachaRarityControlID;
        public uint CommonMax;
        public uint RareMax;
        public uint EpicMax;
        public uint GuaranteeRareGunCount;
        public uint GuaranteeEpicGunCount;
    }
}
