/*
 * Defines reward types and their sub-types, and classifies reward types for display. It decides
 * which types count as currency, normal or card rewards, which map to box types, and whether a
 * count is shown. The uint overloads cast raw values straight to RewardType, so values outside the
 * enum fall to each switch's default result.
 */
using UnityEngine;
using MasterData;

public class DefsReward {
    public enum RewardType
    {
        NONE = 0,
        DM = 1,
        GOLD = 2,
        GEM = 3,
        CURRENCY = 4,
        WILD_CARD = 5,
        GUN_GACHA_TICKET = 6,
        MEMEBER_GACHA_TICKET = 7,
        TALENT = 8,
        REWARD_BOX = 9,
        GUN = 10,
        MEMBER = 11,
        CAR = 12,
        CAR_SKIN = 13,
        COSTUME = 14,
        CHARACTER = 15,
        EXP = 16,
        BINGO_CARD = 17,
        PREFAB = 18,
        ACCESSORY = 19,
        GUN_ADDON = 20,
        PVP_BOX = 21,
        STORY_BOX_STAR = 22,
        FAMILY_POINT = 23,
        FAMILY_EXP = 24,
        JOB_EXP = 25,
        CARD = 26,
        STORY_BOX = 27,
        SPONSOR_BOX = 28,
        SEASON_PASS = 30,
        GUN_LEVEL_SWAP_COUPON = 31,
        NICKNAME_CHANGE_COUPON = 32,
        FAME = 33,
        GOLD_BOX = 34,
        PVP_BOX_SLOT  = 35,

        /// <summary>
        /// Stands apart from the 1 to 35 range used by the other types.
        /// </summary>
        MEMBER_COLLECTION = 1000
    }

    /// <summary>
    /// Nine types count as currency, including the exp and point types. CURRENCY itself is not
    /// listed, so it returns false, as does any unlisted value.
    /// </summary>
    public static bool IsCurrency(RewardType rewardType)
    {
        switch (rewardType)
        {
            case RewardType.DM:
            case RewardType.GOLD:
            case RewardType.GEM:
            case RewardType.TALENT:
            case RewardType.STORY_BOX_STAR:
            case RewardType.FAMILY_POINT:
            case RewardType.FAMILY_EXP:
            case RewardType.JOB_EXP:
            case RewardType.EXP:
                return true;
        }
        return false;
    }

    // 일반 보상 타입이면 true
    public static  bool IsNormalTypeReward(uint rewardType) {
        // Only GUN_GACHA_TICKET and REWARD_BOX return false. Every other value returns true,
        // including numbers that no enum member names.
        switch((RewardType)rewardType){
            case RewardType.GUN_GACHA_TICKET:
            case RewardType.REWARD_BOX: // 이것이 실제 Reward Box가 아님에 주의. 하이레벨(?)랜덤 배열 리워드 시스템이 이 것임
                return false;
        }
        return true;
    }
    // Scenario, 정산 Reward 카드리워드 판단 함수.
    public static  bool IsCardTypeReward(uint rewardType) {
        // True for gun, member, accessory and gun add-on rewards only.
        switch((RewardType)rewardType){
            case RewardType.GUN:
            case RewardType.MEMBER:
            case RewardType.ACCESSORY:
            case RewardType.GUN_ADDON:
                return true;
        }
        return false;
    }

    public enum RewardUIType
    {
        None = 0,
        Common,
        WildCard,
        StoryBox,
        PvpBox,
        SponsorBox,
        StarBox,
        GunBox,
        MemberBox
    }

    /// <summary>
    /// KRW, CNY and JPY follow USD implicitly as 2, 3 and 4.
    /// </summary>
    public enum RewardSubType_CURRENCY
    {        
        USD = 1,
        KRW,
        CNY,
        JPY	    
    }

    // 카드 타입 보상 클래스 타입
    public enum RewardSubType_CARD
    {
        CARD_Gun_Common = 1,
        CARD_Gun_Rare = 2,
        CARD_Gun_Epic = 3,

        CARD_Member = 4,

        CARD_Gun_Addon = 5,

        CARD_Gun_Common_Gacha = 6,
        CARD_Gun_Rare_Gacha = 7,
        CARD_Gun_Epic_Gacha = 8,

        CARD_Characrer_Accessory = 99,
    }


    /// <summary>
    /// Maps the three box reward types to their BoxType and everything else to None.
    /// ChangeBoxTypeToRewardType is its inverse, so those three round-trip, e.g. STORY_BOX to
    /// StoryBox and back.
    /// </summary>
    public static DefsBox.BoxType ChangeRewardTypeToBoxType(DefsReward.RewardType rewardType)
    {
        switch (rewardType)
        {
            case RewardType.PVP_BOX:
                return DefsBox.BoxType.PvpBox;
            case RewardType.STORY_BOX:
                return DefsBox.BoxType.StoryBox;
            case RewardType.SPONSOR_BOX:
                return DefsBox.BoxType.SponsorBox;
        }
        return DefsBox.BoxType.None;
    }

    public static RewardType ChangeBoxTypeToRewardType(DefsBox.BoxType boxType)
    {
        switch (boxType)
        {
            case DefsBox.BoxType.PvpBox:
                return RewardType.PVP_BOX;
            case DefsBox.BoxType.StoryBox:
                return RewardType.STORY_BOX;
            case DefsBox.BoxType.SponsorBox:
                return RewardType.SPONSOR_BOX;
            default:
                return RewardType.NONE;
        }
    }


    /// <summary>
    /// Currency-typed rewards count as gradeless whatever their RewardGrade. Any other reward is
    /// gradeless only when its grade is 0.
    /// </summary>
    public static bool IsNoGradeAndType(MasterRewardTable reward)
    {
        // Add by Admin 일 경우에는 Type 이 재화 라서 이미지는 골드로 나오게 하기 위해서 추가함
        if(DefsReward.IsCurrency((RewardType)reward.Type1))
            return true;
        else
            return (reward.RewardGrade == 0);
    }

    /// <summary>
    /// Car, costume, character, season pass and PvP box slot rewards hide their count; all other
    /// types show it.
    /// </summary>
    public static bool CheckShowRewardCount(RewardType rewardType)
    {
        switch (rewardType) {
        case RewardType.CAR:
        case RewardType.COSTUME:
        case RewardType.CHARACTER:
        case RewardType.SEASON_PASS:
                case RewardType.PVP_BOX_SLOT:
            // 수량을 보여주면 안 되는 것들
            return false;
        }
        // 나머지는 수량 보여줌
        return true;
    }
}
