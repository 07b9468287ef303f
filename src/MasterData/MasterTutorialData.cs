using System;

namespace MasterData {
/// <summary>
/// 튜토리얼 정보.
/// </summary>
[Serializable]
public class MasterTutorialData {
    /// <summary>ID.</summary>
    public uint ID;
    /// <summary>다음 ID.</summary>
    public uint NextID;
    /// <summary>Asset Bundle 이름.</summary>
    public string AssetBundleName;
    /// <summary>Prefab 이름.</summary>
    public string PrefabName;
    /// <summary>자동 종료 여부.</summary>
    public string Skip;
    /// <summary>Episode.</summary>
    public uint Episode;
    /// <summary>이름.</summary>
	public string Name;
	/// <summary>설명</summary>
	public string Desc;
    /// <summary>컷씬 목록.</summary>
    public string CutSceneIDs;
    /// <summary>강제 진행 여부.</summary>
    public string Forced;
    /// <summary>
    /// [Additional Data]
    /// 1. 다음 ID
    /// </summary>
    public TutorialID eNextID
    {
        // A direct cast, so a NextID with no matching TutorialID still casts without error.
        get { return (TutorialID)this.NextID; }
    }
    /// <summary>
    /// ID
    /// </summary>
    public TutorialID eID
    {
        get { return (TutorialID)this.ID; }
    }
    public bool isSkip
    {
        // Only an exact "TRUE" enables the flag. A null field throws.
        get { return Skip.Equals("TRUE"); }
    }

    public bool IsForced
    {
        // Follows the same rule as isSkip.
        get { return Forced.Equals("TRUE"); }
    }
}
}
