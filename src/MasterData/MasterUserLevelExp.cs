namespace MasterData
{
    /// <summary>
    /// Level에 따른 Exp 요구치 정보를 담고 있는 Master Data입니다.
    /// </summary>
    [System.Serializable]
    public class MasterUserLevelExp
    {
        public uint Level; // User Level
        public uint NeedExp; // 요구 Exp
        public uint TalentPoint; // 레벨업 달성시 획득 가능한 특훈 포인트
    }
}
