/*
 * Holds one agit row: its scene, unlocking league, texture asset names and text keys.
 */
using System;

namespace MasterData {
[Serializable]
public class MasterAgit
{
    public uint ID;
    public uint UnlockLeague;
    public string AgitSceneName;
    public string LocalName;
    public string AgitTexture_AssetBundleName;
    public string AgitTexture_Rtexture;
    public string AgitDesc;
}
}
