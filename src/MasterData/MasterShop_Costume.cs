/*
 * Costume shop row, locked by league through its base class, that resolves its costume info from
 * the master table on first use.
 */
namespace MasterData
{
    [System.Serializable]
    public class MasterShop_Costume : MasterShop_BaseLeagueLock
    {
        public uint ID_TCostume_ID;
        public uint TalentPoint;
        public uint Hide;

        MasterCharacterCostumeInfo masterData;
        /// <summary>
        /// Caches the lookup on first read; a null result is not kept, so the lookup repeats on
        /// later reads until it finds a row.
        /// </summary>
        public MasterCharacterCostumeInfo MasterData
        {
            get
            {
                if (masterData == null)
                    masterData = MasterTable.Instance.GetMasterCostumeInfo(ID_TCostume_ID);

                return masterData;
            }
        }

        public override DefsReward.RewardType ProductType { get { return DefsReward.RewardType.COSTUME; } }

        public bool IsHide { get { return !(Hide == 0); } }
    }
}
