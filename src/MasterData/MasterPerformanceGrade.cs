using System;

namespace MasterData {
/// <summary>
/// TC 정산 컬러 등급 정보.
/// </summary>
[Serializable]
public class MasterPerformanceGrade
{
    /// <summary>
    /// A grade covers the range from RequireFrom to RequireTo.
    /// </summary>
    public uint Grade;
    public uint RequireFrom;
    public uint RequireTo;
    public uint RewardCount;
}
}
