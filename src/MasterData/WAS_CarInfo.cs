/*
 * Models an owned car and its stat blocks. WAS_CarStat maps a stat type to one of three fields.
 * WAS_CarInfo keeps four such blocks (base plus member, talent and family bonuses) and sums them
 * per stat, optionally scaled by a UI multiplier from the car's master entry. The master entry and
 * the skin entry are fetched lazily and cached in private fields, and the car score and level-up
 * checks combine them with local user state.
 */
using System;

namespace MasterData
{
	public class WAS_CarStat
	{
		/// <summary>
		/// 체력
		/// </summary>
		public float hp;

		/// <summary>
		/// 내구도 (방탄으로 사용, 주의: 방탄의 의미입니다. 내구성 내구도 이런거 아님)
		///
		/// 피해받는 데미지 = 공격 데미지 * 100 / (100 + armor_stat)    
		/// 비율스탯
		/// </summary>
		public float armor;

		/// <summary>
		/// 기동성
		/// </summary>
		public float mobility;

		/// <summary>
		/// Any stat type without a case returns -1.0; summing four blocks then adds -4.0, so a new
		/// CarStatType needs a case here.
		/// </summary>
		public float GetCarStat(CarStatType statType)
		{
			switch (statType) 
			{
			case CarStatType.HP :
				return hp;
			case CarStatType.Armor :
				return armor;
			case CarStatType.Mobility :
				return mobility;
			}
			return -1.0f;
		}
	};

	public class WAS_CarInfo
	{
		public UInt64 account_idx;
		public UInt32 car_master_id;
		public UInt32 car_skin_master_id;
		public UInt32 car_level;
		public WAS_CarStat car_stats;
		public WAS_CarStat member_bonus_stats;
		public WAS_CarStat talent_bonus_stats;
		public WAS_CarStat family_bonus_stats;

		private MasterCarInfo masterCar;
		private MasterCarSkinInfo skinInfo;
		public MasterCarInfo MasterCar 
		{
			get
			{
				// Cached by car_master_id and car_level as read on first access; changing either
				// field later does not refresh it.
				if (masterCar == null) {
					masterCar = MasterTable.Instance.GetMasterCarInfo (car_master_id, car_level);
				}

				return masterCar;
			}
		}

		public string Prefab
		{
			get
			{
				// Prefab and AssetBundleName share the same cached skin entry, so whichever is
				// read first performs the only lookup.
				if (skinInfo == null) {
					skinInfo = MasterTable.Instance.GetMasterCarSkinInfo (car_skin_master_id);
				}

				return skinInfo.Prefab;
			}
		}

		public string AssetBundleName
		{
			get
			{
				if (skinInfo == null) {
					skinInfo = MasterTable.Instance.GetMasterCarSkinInfo (car_skin_master_id);
				}

				return skinInfo.Prefab_AsserBundleName;
			}
		}

		public bool IsLeveUpPossible
		{
			get
			{
				return MasterCar.UnlockUserLevel <= Singleton.Singleton<LocalUserData>.Instance.user_level && car_level < Singleton.Singleton<GlobalValue>.Instance.car_max_level;
			}
		}

		public float GetBaseStatForUI(CarStatType statType)
		{
			return car_stats.GetCarStat(statType) * MasterCar.GetCarStatMultiplierForUI(statType);
		}

		public float GetAddedStatForUI(CarStatType statType)
		{
			// Each bonus block is scaled separately by the same multiplier, so this equals the
			// unscaled bonus sum times that multiplier.
			return (member_bonus_stats.GetCarStat(statType) * MasterCar.GetCarStatMultiplierForUI(statType))
				+ (talent_bonus_stats.GetCarStat(statType) * MasterCar.GetCarStatMultiplierForUI(statType))
				+ (family_bonus_stats.GetCarStat(statType) * MasterCar.GetCarStatMultiplierForUI(statType));
		}

		public float GetBaseStat(CarStatType statType)
		{
			return car_stats.GetCarStat(statType);
		}

		public float GetAddedStat(CarStatType statType)
		{
			return member_bonus_stats.GetCarStat(statType) + talent_bonus_stats.GetCarStat(statType) + family_bonus_stats.GetCarStat(statType);
		}

		public float GetTotalStat(CarStatType statType)
		{
			return GetBaseStat(statType) + GetAddedStat(statType);
		}

		public float GetCarScore()
		{
			float CarPower = MasterCar.GetCarScore();

			float MemberPower = MasterTable.Instance.GetMasterAttDefScoreBuff_MemberRatio( Singleton.Singleton<LocalUserData>.Instance.GetMemberCollectionLevelByBuffType( DefsMember.MemberCollectionBuffType.CarType ) );
			float TalentPower = MasterTable.Instance.GetMasterAttDefScoreBuff_DefTalentRatio( Singleton.Singleton<LocalUserData>.Instance.GetTalentPointsByType( WASObject_Talent.TalentType.CarType ) );
			float FamilyPower = MasterTable.Instance.GetMasterAttDefScoreBuff_FamilyRatio(Singleton.Singleton<LocalUserData>.Instance.family == null ? 0 : Singleton.Singleton<LocalUserData>.Instance.family.family_level);
			// The three bonus ratios add to a base of 1; e.g. car score 100 with ratios 0.1, 0.05
			// and 0 gives 100 * 1.15 = 115. No family counts as level 0.
			float PowerValue =  CarPower * ( 1.0f + MemberPower + TalentPower + FamilyPower );

			return PowerValue;
		}

		public bool CheckLevelUp()
		{
			return IsLeveUpPossible && Singleton.Singleton<LocalUserData>.Instance.IsEnoughGold(MasterCar.LevelUpGold);
		}

	}

	public class WASObject_CarSkin
	{
		public UInt64 account_idx;
		public UInt32 car_skin_master_id;
		public UInt32 car_master_id;
	}
}
