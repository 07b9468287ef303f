using System;

namespace MasterData {
/// <summary>
/// TC 정산 아이콘 정보.
/// </summary>
[Serializable]
public class MasterPerformanceIcon
{
    /// <summary>
    /// A result icon. Priority sets the order.
    /// </summary>
    public uint     ID;
    public string   Name;
    public string   Description;
    public string   Icon;
    public string   Icon_AssetBundleName;
    /// <summary>
    /// 우선 순위
    /// </summary>
    public uint     Priority;
    public string   Condition;
    public string   Explain;
}
}
