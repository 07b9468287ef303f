/*
 * Holds one emoji row: the owning character ID plus icon and prefab asset bundle and asset names.
 */
using System;

namespace MasterData {
/// <summary>
/// 이모지 정보
/// </summary>
[Serializable]
public class MasterEmoji
{
    public uint     ID;
    public uint     CharacterID;
    public string   Icon_AssetBundleName;
    public string   Icon_Rtexture;
    public string   Prefab_AssetBundleName;
    public string   Prefab;
}
}
