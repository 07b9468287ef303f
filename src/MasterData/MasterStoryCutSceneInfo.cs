/*
 * Names the asset bundle and prefab for one story cutscene ID.
 */
using System;

namespace MasterData {
[Serializable]
public class MasterStoryCutSceneInfo 
{
    public uint     ID;
    public string   AssetBundle;
    public string   Prefab;
}
}
