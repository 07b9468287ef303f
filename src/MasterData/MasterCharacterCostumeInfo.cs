namespace MasterData
{
    [System.Serializable]
    public class MasterCharacterCostumeInfo
    {
        public uint ID;
        public uint CharacterID_TCharacter_CharacterID;
        public string Category;
        public string Color;
        public string AssetBundle;
        public string Prefab;
        public string Icon_AssetBundleName;
        public string Icon;
        public string Name;
        public string Description;

        /// <summary>
        /// A "Head" category is a head costume; any other category is worn on the body, as
        /// MafiaCharacterAvatar also treats it.
        /// </summary>
        public DefsCostume.COSTUME_AVATA_TYPE CostumeType
        {
            get { return Category == "Head" ? DefsCostume.COSTUME_AVATA_TYPE.Head : DefsCostume.COSTUME_AVATA_TYPE.Body; }
        }
    }
}
