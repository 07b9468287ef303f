using System;

namespace MasterData {
/// <summary>
/// 가문 마크 정보.
/// </summary>
[Serializable]
public class MasterFamilyMark
{
    /// <summary>
    /// A family mark icon.
    /// </summary>
    public uint     ID;
    public string   Icon_AssetBundleName;
    public string Icon;
}
}
