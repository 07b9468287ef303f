using System;

namespace MasterData
{
    /// <summary>
    /// 특정 게임 모드 별 환경 설정 정보
    /// </summary>
    [Serializable]
    public class MasterChallengeMode
    {
        public uint ID;
        public string ModeType;
        public uint GunPoolID;
        public uint CommonLevel;
        public uint RareLevel;
        public uint EpicLevel;
        public uint CharacterLevel;
        public uint CarLevel;
        public uint FamilyLevel;
        public uint MemberLevel;
        public uint CompanyFriendshipLevel;
        public uint DefeatDicePoint;
        public uint BasicPoint;

        public uint CharacterID;
        public uint HeadCostumeID;
        public uint BodyCostumeID;
        public uint CarID;
        public uint CarSkinID;
    }

    /// <summary>
    /// 업적전 이벤트전 Data Class
    /// </summary>
    [Serializable]
    public class MasterChallengeEvent
    {
        public uint ID;

        public string Name; // 경기명
        public string Desc; // 경기 설명
        public uint MatchID; // 경기 ID
        public uint RequireLevel; // 입장 가능한 최소 레벨
        public uint LeagueCondition; // LEAGUE 입장 조건, NONE이면 미체크
        public uint LimitCount; // 하루 입장 제한 횟수
        /// <summary>
        /// Entries beyond FreeCount, up to LimitCount, cost Price in the PriceType currency.
        /// </summary>
        public uint FreeCount; // 무료 입장 횟수, 나머지는 GEM을 태워야 함
        public uint PriceType; // 소모 재화 타입 GEM
        public uint Price; // GEM Price
        public uint ModeID; // 게임 모드 ID
        public uint Order; // 경기 리스트 순서
        public string Prefab_AssetBundleName;
        public string ModePrefab; // Prefab Asset Bundle Path for Play Mode
        public string StartPrefab; // Prefab Asset Bundle Path for Start Popup
        public string HelpPrefab; // Prefab Asset Bundle Path for Help Popup
        /// <summary>
        /// Date and time values; the time zone is not set here.
        /// </summary>
        public DateTime StartDatetime; // 이벤트 시작시간
        public DateTime EndDatetime; // 이벤트 끝나는시간
        public uint MaxWinCount; // 최대 승리수
        public string CutScene; // 경기 시작 Cutscene
        public uint MapPathGroupID; // 맵 경로 그룹 ID
        public string EnterPopupTitle; // 입장 팝업 타이틀 
        public string EnterPopupDesc; // 입장 팝업 설명
        public string BackGround_AssetBundleName;
        public string BackGround_TextureName; // 입장 팝업 백그라운드 이미지 경로
    }

    /// <summary>
    /// 업적전 노멀 Data Class
    /// </summary>
    [Serializable]
    public class MasterChallengeNormal
    {
        public uint ID;

        public string Name; // 경기명
        public string Desc; // 경기 설명
        public uint MatchID; // 경기 ID
        public uint RequireLevel; // 입장 가능한 최소 레벨
        public uint LeagueCondition; // LEAGUE 입장 조건, NONE이면 미체크
        public uint LimitCount; // 하루 입장 제한 횟수
        public uint FreeCount; // 무료 입장 횟수, 나머지는 GEM을 태워야 함
        public uint PriceType; // 소모 재화 타입 GEM
        public uint Price; // GEM Price
        public uint ModeID; // 게임 모드 ID
        public uint Order; // 경기 리스트 순서
        public string Prefab_AssetBundleName;
        public string ModePrefab; // Prefab Asset Bundle Path for Play Mode
        public string StartPrefab; // Prefab Asset Bundle Path for Start Popup
        public string HelpPrefab; // Prefab Asset Bundle Path for Help Popup
        /// <summary>
        /// Stored as numbers; how they map to weekdays is not set here.
        /// </summary>
        public uint StartDayOfWeek; // 간헐적으로 시작하는 퀘스트 시작요일
        public uint EndDayOfWeek; // 간헐적으로 시작하는 퀘스트 종료요일
        public uint MaxWinCount; // 최대 승리수
        public string CutScene; // 경기 시작 Cutscene
        public uint MapPathGroupID; // 맵 경로 그룹 ID
        public string EnterPopupTitle; // 입장 팝업 타이틀 
        public string EnterPopupDesc; // 입장 팝업 설명
        public string BackGround_AssetBundleName;
        public string BackGround_TextureName; // 입장 팝업 백그라운드 이미지 경로
    }

    /// <summary>
    /// 업적전 보상 Data Class
    /// </summary>
    [Serializable]
    public class MasterChallengeReward
    {
        public uint RewardID;
        public uint WinCount;
        /// <summary>
        /// BoxIndex and RewardBoxID are separate keys. RewardBoxID refers to a
        /// MasterChallengeRewardBox row.
        /// </summary>
        public uint BoxIndex;
        public uint RewardBoxID;

        public uint BonusRewardType1;
        public uint BonusRewardType2;

        public uint BonusRewardPopupType1;
        public uint BonusRewardPopupType2;
        public uint BonusRewardCount;
    }

    /// <summary>
    /// One reward box: a gun draw controlled by the rarity caps and guarantees, plus fixed currency
    /// amounts.
    /// </summary>
    [Serializable]
    public class MasterChallengeRewardBox
    {
        public uint ID;
        public uint RewardGunCount;
        public uint GachaPoolID;
        public uint GachaRarityControlID;
        public uint CommonMax;
        public uint RareMax;
        public uint EpicMax;
        public uint GuaranteeRareGunCount;
        public uint GuaranteeEpicGunCount;
        public uint Exp;
        public uint Gem;
        public uint Gold;
        public uint DM;
        public uint Fame;
    }

    [Serializable]
    public class MasterChallengeGunPool
    {
        public uint ID;
        public uint PoolID;
        /// <summary>
        /// Kept as text; the allowed values are not checked here.
        /// </summary>
        public string LockType;
        public uint GunID;
        /// <summary>
        /// A relative weight within PoolID. Nothing here checks the total.
        /// </summary>
        public uint Odds;
        public uint GunAddonID_1;
        public uint GunAddonLevel_1;
        public uint GunAddonID_2;
        public uint GunAddonLevel_2;
        public uint GunAddonID_3;
        public uint GunAddonLevel_3;
    }
}
