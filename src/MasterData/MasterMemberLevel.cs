namespace MasterData
{
    /// <summary>
    /// Gold per hour a member earns on a job at one level, by member grade.
    /// </summary>
    [System.Serializable]
    public class MasterMemberLevel
    {
        public uint Level;
        public uint CommonGoldPerHour;
        public uint RareGoldPerHour;
        public uint EpicGoldPerHour;

        public uint GetGoldPerHour(DefsMember.MemberGrade grade)
        {
            switch (grade)
            {
                case DefsMember.MemberGrade.Common:
                    return CommonGoldPerHour;
                case DefsMember.MemberGrade.Rare:
                    return RareGoldPerHour;
                case DefsMember.MemberGrade.Epic:
                    return EpicGoldPerHour;
            }
            return 0;
        }
    }
}
