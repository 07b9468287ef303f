/*
 * Holds per-gun display settings for stat bars, a limit and a ratio for each of six stats, and
 * exposes them through an indexer keyed by stat type. Callers get a small MasterGunStatUIInfo pair
 * instead of picking fields by name.
 */
using System;
using UnityEngine;

namespace MasterData
{
    [Serializable]
    public class MasterGunStatsUI
    {
        public UInt32 ID = 0;
        public UInt32 GunID = 0;

        public Int32 DamageBarLimit = 0;//데미지 최대배수
        public Int32 ArmorPierceLimit = 0;//관통
        public Int32 FirerateLimit = 0;//연사속도 최대표시치
        public Int32 DecrementLimit = 0;//탄퍼짐 최대표시치
        public Int32 ReloadLimit = 0;//장전속도 최대표시치
        public Int32 MagazineLimit = 0;//장탄수 최대표시치
        public Single DamageBarRatio = 0;
        public Single ArmorPierceRatio = 0f;
        public Single FirerateRatio = 0f;
        public Single DecrementRatio = 0f;
        public Single ReloadRatio = 0f;
        public Single MagazineRatio = 0f;

        /// <summary>
        /// Builds a new pair on each access; a stat type outside the six cases returns limit 0 and
        /// ratio 0, because the switch has no default.
        /// </summary>
        public MasterGunStatUIInfo this[GunStatType statType]
        {
            get
            {
                MasterGunStatUIInfo retInfo = new MasterGunStatUIInfo();
                switch (statType)
                {
                    case GunStatType.DAMAGE:
                        retInfo.StatBarLimit = this.DamageBarLimit;
                        retInfo.StatBarRatio = this.DamageBarRatio;
                        break;
                    case GunStatType.FIRERATE:
                        retInfo.StatBarLimit = this.FirerateLimit;
                        retInfo.StatBarRatio = this.FirerateRatio;
                        break;
                    case GunStatType.DECREMENT:
                        retInfo.StatBarLimit = this.DecrementLimit;
                        retInfo.StatBarRatio = this.DecrementRatio;
                        break;
                    case GunStatType.RELOAD_RATIO:
                        retInfo.StatBarLimit = this.ReloadLimit;
                        retInfo.StatBarRatio = this.ReloadRatio;
                        break;
                    case GunStatType.PIERCING:
                        retInfo.StatBarLimit = this.ArmorPierceLimit;
                        retInfo.StatBarRatio = this.ArmorPierceRatio;
                        break;
                    case GunStatType.MAGAZINE_SIZE:
                        retInfo.StatBarLimit = this.MagazineLimit;
                        retInfo.StatBarRatio = this.MagazineRatio;
                        break;
                }
                return retInfo;
            }
        }
        /// <summary>
        /// A plain holder for one stat's bar limit and ratio; changing it does not change the row
        /// it came from.
        /// </summary>
        public class MasterGunStatUIInfo
        {
            public int StatBarLimit;
            public float StatBarRatio;
        }
    }
}
