/*
 * One entry of a story box pool: its odds and the reward type pair and amount.
 */
using System;

namespace MasterData {
[Serializable]
public class MasterStoryBoxPoolInfo
{
    public uint     ID;
    public uint     PoolID;
    public uint     Odds;
    public uint     RewardType1;
    public uint     RewardType2;
    public uint     RewardAmount;
    public string   Desc;
}
}
