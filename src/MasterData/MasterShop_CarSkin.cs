/*
 * Car skin shop row, locked by league through its base class, reporting CAR_SKIN as its reward
 * type.
 */
namespace MasterData
{
    [System.Serializable]
    public class MasterShop_CarSkin : MasterShop_BaseLeagueLock
    {
        public uint CarID_TCar_CarID;
        public uint CarSkinID_TCarSkin_ID;
        public uint TalentPoint;
        public uint Hide;

        public override DefsReward.RewardType ProductType { get { return DefsReward.RewardType.CAR_SKIN; } }

        /// <summary>
        /// Any nonzero Hide marks the skin hidden.
        /// </summary>
        public bool IsHide { get { return !(Hide == 0); } }
    }
}
