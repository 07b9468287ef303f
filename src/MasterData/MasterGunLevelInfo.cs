/*
 * One row of the gun upgrade cost table, giving the card and gold costs for GunLevel, split by
 * Common, Rare and Epic grade.
 */
using UnityEngine;

namespace MasterData
{ 
    [System.Serializable]
    public class MasterGunLevelInfo
    {
        public uint GunLevel = 0;
        public uint CardsCommon = 0;
        public uint GoldCommon = 0;
        public uint CardsRare = 0;
        public uint GoldRare = 0;
        public uint CardsEpic = 0;
        public uint GoldEpic = 0;

        /// <summary>
        /// Any grade other than Common or Rare, Epic included, gets the Epic column; GetCardCount
        /// follows the same rule.
        /// </summary>
        public uint GetUpgradeGold(GunGrade gunGrade) 
        {
            if (gunGrade == GunGrade.Common) return GoldCommon;
            else if (gunGrade == GunGrade.Rare) return GoldRare;
            return this.GoldEpic;
        }
        public uint GetCardCount(GunGrade gunGrade)
        {
            if (gunGrade == GunGrade.Common) return CardsCommon;
            else if (gunGrade == GunGrade.Rare) return CardsRare;
            return CardsEpic;
        }
    }
}
