/*
 * Holds one story spot: its place by group, episode and spot number, required level, step list,
 * completion goal, scores, and clear and replay rewards. CompleteConditionType turns the
 * CompleteType text into an enum.
 */
using System;

namespace MasterData {
[Serializable]
public class MasterStorySpotInfo
{
    public uint     ID;
    public uint     GroupID;
    public uint     Episode;
    public uint     Spot;
    public uint     LevelRequired;
    public string   StepIDs;
    public uint     StepCount;
    public uint     StepCheck;
    public string   CompleteType;
    public uint     CompleteValue;
    public uint     AttScore;
    public uint     DefScore;
    public uint     RewardStar;
    public uint     RewardEXP;
    public uint     RewardGold;
    public uint     RewardGem;
    //Clear 보상 
    public uint     RewardType1;
    public uint     RewardType2;
    public uint     RewardAmount;

    //재도전
    public uint     ReplayRewardExp;
    public uint     ReplayRewardGold;

    public uint     ReplayRewardID;
    public uint     ReplayRewardOdds;


    //UI
    public string RewardIcon;
    public string BossIcon;

    /// <summary>
    /// 달성조건 enum으로 가져옴
    /// </summary>
    public DefsScenario.CompleteType CompleteConditionType
    {
        get
        {
            // Null or empty text returns NONE before any comparison, so no null reference occurs.
            if (string.IsNullOrEmpty(CompleteType))
                return DefsScenario.CompleteType.NONE;

            // Matching is exact and case-sensitive: "Fame" gives FAME, but "fame" or " Fame" fall
            // through to NONE like any unlisted value.
            if (CompleteType.Equals("Fame"))
                return DefsScenario.CompleteType.FAME;
            else if (CompleteType.Equals("Battle"))
                return DefsScenario.CompleteType.BATTLE;
            else if (CompleteType.Equals("UserLevel"))
                return DefsScenario.CompleteType.USER_LEVEL;
            else if (CompleteType.Equals("JoinSponsor"))
                return DefsScenario.CompleteType.JOIN_SPONSOR;
            else if (CompleteType.Equals("GunLevel"))
                return DefsScenario.CompleteType.GUN_LEVEL;
            else if(CompleteType.Equals("Tutorial"))
                return DefsScenario.CompleteType.TUTORIAL;

            // Unlisted values land here, so a typo in the table reads the same as no goal.
            return DefsScenario.CompleteType.NONE;
        }
    }

}
}
