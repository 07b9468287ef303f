namespace MasterData
{
    /// <summary>
    /// 승급전 평가 점수 Rate를 Level별로 정의
    /// </summary>
    [System.Serializable]
    public class MasterAttDefScore
    {
        public string Field;
        public float Value;
    }

    /// <summary>
    /// 승급전 평가 점수 Buff Rate를 Line[각자 리그레벨 따라감 T_League.Level]별로 정의
    /// </summary>
    [System.Serializable]
    public class MasterAttDefScoreBuff
    {
        public uint Level;
        public float AddonRatio;
        public float FriendshipRatio;
        public float FamilyRatio;
        public float MemberRatio;
        public float AttTalentRatio;
        public float DefTalentRatio;
    }

    /// <summary>
    /// 승급전 평가 점수 난이도 Level별로 정의
    /// </summary>
    [System.Serializable]
    public class MasterAttDefScoreDifficulty
    {
        /// <summary>
        /// The range is read as GreaterThanEqual up to but not including LessThan.
        /// </summary>
        public uint Difficulty;
        public float GreaterThanEqual;
        public float LessThan;
        public string Label;
    }
}
