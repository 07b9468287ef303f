using UnityEngine;
using System.Collections.Generic;

namespace MasterData
{
    /// <summary>
    /// One gun row of master data. The stat fields are read straight from the table.
    /// </summary>
    [System.Serializable]
    public class MasterGunInfo
    {     
        public uint ID = 0;
        public uint GunID = 0;
        public string Name = null;
        public string LocalName = null;
        public string Category = null;
        public uint DamageType = 0;
        public uint Company_TGunCompany_ID = 0;
        public uint Rarity_TGunRarity_ID = 0;
        public uint UnlockLeague = 0;
        public uint Level = 0;

        /// <summary>
        /// Rarity row cached on first use of GunGrade.
        /// </summary>
        private MasterGunRarity rarity;

        public string GetLocalName()
        {
            // A null key gives back null instead of a lookup.
            if (LocalName != null)
                return Localization.Get(LocalName);
            return LocalName;
        }

        public string GetLocalFireType()
        {
            if (!string.IsNullOrEmpty(FireType))
                return Localization.Get(FireType);
            return FireType;
        }

        /// <summary>
        /// Returns GunCategory.Count as the sentinel for a category string that is not recognised.
        /// A null Category makes Enum.Parse throw ArgumentNullException, which derives from
        /// ArgumentException, so it also yields Count.
        /// </summary>
        public GunCategory GunCategory
        {
            get
            {
                try
                {
                    return (GunCategory)System.Enum.Parse(typeof(GunCategory), Category);
                }
                catch (System.ArgumentException)
                {
                    return GunCategory.Count;
                }
            }
        }

        public float Damage = 0f; //데미지
        public float Firerate = 0f;  //분당 연사 속도
        public float Decrement = 0f;  //탄퍼짐 지수
        public float Piercing = 0f;  //관통력
        public float Accuracy = 0f;//정확도
        public float Stability = 0f; //안정성
        public float CriBulletOdds = 0f;  //치명적 공격 탄확률
        public float CriOdds = 0f;   //치명타 적중 확률
        public float CriMultiplier = 0f;  //치명타 적중시 대미지 계수
        public float HeadMultiplier = 0f; //해드샷 사격시 대미지 계수
        public float EngineMultiplier = 0f; //엔진 타격 시 대미지 계수
        public float CharMultiplier = 0f; //차량
        public float CarMultiplier = 0f; //차량
        public float DriverMultiplier = 0f; //운전자
        public float ReloadRatio = 0f; //재장전 속도
        public float MagazineSize = 0f;    //탄창 크기
        public float SitTime = 0f; //앉기 딜레이 속도
        public float StandTime = 0f; //일어서기 딜레이 속도
        public float AvailableShotTime = 0f;    //명중까지 시간
        public float AvailableSkillTime = 0f;    //사용가능 시간
        public float SwapInTime = 0f; //무기교체 속도
        public float SwapOutTime = 0f;    //무기해제 속도
        public float MaxRecoilRadius = 0f; //최대 반동 거리
        public float MaxSpreadRadius = 0f; //최대 탄 퍼짐 거리
        public string Prefab_AssetBundleName = null;
        public string Prefab = null;    //무기 리소스
        public string Icon_AssetBundleName = null;
        public string Icon = null;   //무기 아이콘 리소스
        public string ReloadType = null;
        public string FireActionPrefab_AssetBundleName = null;
        public string FireActionPrefab = null; //저격총 일경우 볼트액션
        public string ScopePrefab = null; //저격총 스코프 리소스
        public uint ReloadFrame = 0; //재장전 한장당 소요시간
        public uint BurstsCount = 0;    //연사횟수
        public uint BulletAtOnce = 0; //장전 한번에 소요되는 탄수
        public uint UsageBulletCountAtOnce = 0; //장전시 한번에 소모되는 탄수
        public uint RecoilSpeed = 0;   //반동 회복 속도
        public float MinIncrement = 0f; //최소 화면 흔들림 감도
        public float MaxIncrement = 0f; //최대 화면 흔들림 감도
        public uint RecoilAngle = 0;//총구반동 각도
        public uint DetriggerDecrementBonus = 0;//손떼고 쏜총알에 대한 보정치
        public float CameraFollowingRatio = 0f;//반동따라가는 속도
        public float RecoilWeight = 0f;//카메라 반동 무게감
        public float ZoomRatio = 0f; //스코프 확대 배율
        public float ZoomTime = 0f; //스코프 확대 효과 시간
        public uint DualGun = 0; //한손무기인지 유무
        public uint AnimationID = 0;//사용할 무기 애니메이션
        public uint SkillID_TSkill_ID = 0;//기본으로 가지고 있는 스킬
        public uint FireAI_TGunAI_ID = 0;// AI타입 (1.사격 AI 2.저격 AI 3.차량 AI 0.미정의)
        public string SwapBTName_AssetBundleName = null;
        public string SwapBTName = null;//무장상태 교체 애니메이터 리소스
        public float ChargingDuration = 0f;//차지가 충전이 되는 시간
        public float RotationX = 0.0f;    //무기가 기울어질 각도
        public float RotationZ = 0.0f;
        public float MovementX = 0.0f;    //공격 시 무기가 위치할 공간(x)
        public float MovementY = 0.0f;    //공격 시 무기가 위치할 공간(y)
        public float MovementZ = 0.0f;    //공격 시 무기가 위치할 공간(z)
        public float AmplitudeX = 0.0f;
        public float AmplitudeZ = 0.0f;
        public float DecrementRotation = 0.0f;    //각운동 보간 계수
        public float DecrementPosition = 0.0f;    //선운동 보간 계수
        public string Gun_Desc = null;
        public string Crosshair_AssetBundleName = null;
        public string CrosshairPrefab = null;    //십자선 리소스
        public string FireType = null;
        public uint GunForumID = 0;
        public float SkillChargingFactor = 0.0f; //차지스킬에 소요되는 탄창 계수(1은 100%-무기의 기본적인 탄창 100%에 소비된다.)

		public GunReloadType GunReloadType
		{
			get
			{
				try
				{
					// Unrecognised or null text maps to GunReloadType.Count, just as the category
					// does.
					return (GunReloadType)System.Enum.Parse(typeof(GunReloadType), ReloadType);
				}
				catch (System.ArgumentException)
				{
					return GunReloadType.Count;
				}
			}
		}

		public GunGrade GunGrade
		{
			get
			{
				if (rarity == null)
				{
					rarity = MasterTable.Instance.GetMasterGunRarity(Rarity_TGunRarity_ID);
				}
				// Throws if the rarity id has no matching row, because the lookup result is not
				// null-checked.
				return rarity.Grade;
			}
		}

		/// <summary>
		/// Looks up the rarity row again on every read and does not use the cached rarity field.
		/// </summary>
		public uint MaxLevel
		{
			get
			{
				var rarity = MasterTable.Instance.GetMasterGunRarity(Rarity_TGunRarity_ID);
				return rarity.MaxLevel;
			}
		}

        public float GetMainStat(GunMainStatType type)
        {
            switch (type)
            {
                case GunMainStatType.DAMAGE: return this.Damage;
                case GunMainStatType.STABILITY: return this.Stability;
                case GunMainStatType.MAGAZINE_SIZE: return this.MagazineSize;
                case GunMainStatType.FIRERATE: return this.Firerate;
                case GunMainStatType.PIERCING: return this.Piercing;
                case GunMainStatType.HEAD_SHOT_MULTIPLIER: return this.HeadMultiplier;
                case GunMainStatType.CRITICAL_MULTIPLIER: return this.CriMultiplier;
                case GunMainStatType.CRITICAL_ODDS: return this.CriOdds;
            }
            // Stat types not listed here score 0.
            return 0f;
        }

        /// <summary>
        /// Score grows geometrically between the unlock-league level and MaxLv, then is scaled by
        /// GunScoreMulti. Example: growthFactor 2, weight 1, unlock level 1 and maxLv 3 give 1 and
        /// 4. At currLv 2 the score is 1*(4/1)^(1/2) = 2, times GunScoreMulti.
        /// </summary>
        public float GetBaseGunScore()
        {
            var gunScore = MasterTable.Instance.GetMasterGunScoreInfo(this.Rarity_TGunRarity_ID);
            if (gunScore == null)
            {
                MafiaDebug.Debug.LogErrorFormat("gunScore is Null : {0}", this.GetLocalName());
                return 0f;
            }

            var leagueScore = MasterTable.Instance.GetMasterGunScoreLeagueScore(this.UnlockLeague);
            if (leagueScore == null)
            {
                MafiaDebug.Debug.LogErrorFormat("leagueScore is Null : {0}", this.GetLocalName());
                return 0f;
            }

            float maxLv = MasterTable.Instance.GetMasterAttDefScoreValue("MaxLv");
            float growthFactor = MasterTable.Instance.GetMasterAttDefScoreValue("GrowthFactor");

            float LeagueLv1_1 = Mathf.Pow(growthFactor, leagueScore.UnlockLevel - 1) * gunScore.RarityWeight;
            float LeagueLvMax = Mathf.Pow(growthFactor, maxLv - 1) * gunScore.RarityWeight;

            // LevelWeight stretches gun levels onto the score curve. Level must be at least 1,
            // because the uint subtraction would wrap at 0.
            float currLv = 1 + (this.Level - 1) * gunScore.LevelWeight;
            float gunScoreMulti = MasterTable.Instance.GetMasterAttDefScoreValue("GunScoreMulti");

            // A maxLv of 1 makes this exponent divide by zero.
            float gunScore_Result = LeagueLv1_1 * Mathf.Pow(LeagueLvMax/ LeagueLv1_1, (currLv - 1) / (maxLv - 1)) * gunScoreMulti;
            return gunScore_Result;
        }

        public System.Collections.Generic.List<PrepareAsset> GetLoadAssetKeyList(LoadedAssetType assetType)
        {
            List<PrepareAsset> result = new List<PrepareAsset>();
            // Length is read directly, so a null asset name throws here; empty names are skipped.
            if (Prefab.Length > 0)
                result.Add(new PrepareAsset(new LoadedAssetKey(Prefab_AssetBundleName, Prefab), assetType));
            if (FireActionPrefab.Length > 0)
                result.Add(new PrepareAsset(new LoadedAssetKey(FireActionPrefab_AssetBundleName, FireActionPrefab), assetType));
            if (SwapBTName.Length > 0)            
                result.Add(new PrepareAsset(new LoadedAssetKey(SwapBTName_AssetBundleName, SwapBTName), assetType));

            if (CrosshairPrefab.Length > 0)
                result.Add(new PrepareAsset(new LoadedAssetKey(Crosshair_AssetBundleName, CrosshairPrefab), assetType));

            // The default skill's assets are queued along with the gun's own.
            MasterSkill skill = MasterTable.Instance.GetMasterSkill(SkillID_TSkill_ID);
            if(skill != null)
            {
                result.AddRange(skill.GetLoadAssetKeyList(assetType));
            }

            return result;

        }
    }
}
