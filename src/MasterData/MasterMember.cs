namespace MasterData
{
    [System.Serializable]
    public class MasterMember
    {
        public uint ID;
        /// <summary>
        /// Localization key of the member's name.
        /// </summary>
        public string MemberName;
        public string Desc;
        /// <summary>
        /// The DefsMember.MemberGrade name, e.g. "Rare", as the server also sends member_grade.
        /// </summary>
        public string Grade;
        public uint ColorGroup;
        public uint GoldPerHour;
        public uint Card1_TBingoCard_ID;
        public uint Card2_TBingoCard_ID;
        public uint Card3_TBingoCard_ID;
        public string Icon;

        public DefsMember.MemberGrade MemberGrade
        {
            get { return (DefsMember.MemberGrade)System.Enum.Parse(typeof(DefsMember.MemberGrade), Grade); }
        }

        /// <summary>
        /// Sprite name of the member's portrait.
        /// </summary>
        public string GetIcon()
        {
            return Icon;
        }
    }
}
