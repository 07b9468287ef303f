namespace MasterData
{
    /// <summary>
    /// PvP 상점 관련 데이터 (차량, 캐릭터, 기타 소모품 등 신규 추가 예정)
    /// </summary>
    [System.Serializable]
    public class MasterShop_BaseLeagueLock : MasterShopProduct_Base
    {
        public uint UnlockLeague;

        public bool IsLockByLeague
        {
            get { return !Singleton.Singleton<LocalUserData>.Instance.CheckLeagueUnlock(UnlockLeague); }
        }
    }

    [System.Serializable]
    public class MasterShop_Car : MasterShop_BaseLeagueLock
    {
        public uint CarID_TCar_CarID;
        public uint DefaultSkin_TCarSkin_ID;
        public uint TalentPoint;

        /// <summary>
        /// Reports the CAR reward type to shared shop code.
        /// </summary>
        public override DefsReward.RewardType ProductType { get { return DefsReward.RewardType.CAR; } }
    }
}
