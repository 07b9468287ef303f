using System;

namespace MasterData {

/// <summary>
/// 제작처 정보
/// </summary>
[Serializable]
public class MasterGunCompany
{
    /// <summary>
    /// Gun maker row. LocalName is the localized key.
    /// </summary>
    public uint ID;
    public string   Name;
    public string   LocalName;      // 지역화 문자열
    public string   Desc;
    public string   IconName_RSprite;
    public string   IconNameSmall_RSprite;
}
}
