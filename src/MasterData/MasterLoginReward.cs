/*
 * Holds one day's reward in a login reward schedule: grade, reward type pair and amount.
 */
using System;

namespace MasterData {
/// <summary>
/// 로그인 보상 정보.
/// </summary>
[Serializable]
public class MasterLoginReward
{
    public uint ScheduleID;
    public uint Day;
    public uint Grade;
    public uint RewardType1;
    public uint RewardType2;
    public uint Amount;
}
}
