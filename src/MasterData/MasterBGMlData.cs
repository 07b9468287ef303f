using System;

namespace MasterData {
/// <summary>
/// BGM 이름 정보.
/// </summary>
[Serializable]
public class MasterBGMlData {
    /// <summary>ID.</summary>
    public uint ID;
    /// <summary>이름.</summary>
    public string Name;
    /// <summary>Asset Bundle 이름.</summary>
    public string BgmAssetBundleName;
    /// <summary>Prefab 이름.</summary>
    public string BgmPrefabName;
}
}
