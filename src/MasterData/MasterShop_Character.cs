/*
 * Character shop row with a talent point value, locked by league through its base class and
 * reporting CHARACTER as its reward type.
 */
namespace MasterData
{
    [System.Serializable]
    public class MasterShop_Character : MasterShop_BaseLeagueLock
    {
        public uint CharacterID_TCharacter_CharacterID;
        public uint TalentPoint;

        public override DefsReward.RewardType ProductType { get { return DefsReward.RewardType.CHARACTER; } }
    }
}
