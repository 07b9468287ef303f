/*
 * Serializable row for one car skin; MasterCarInfo.GetLoadAssetKeyList loads Prefab from
 * Prefab_AsserBundleName whenever Prefab is not empty.
 */
namespace MasterData
{
    [System.Serializable]
    public class MasterCarSkinInfo
    {
        public uint ID;
        public string Name;
        public uint CarID_TCar_CarID;
        public string Desc;
        public string Prefab_AsserBundleName;
        public string Prefab;
        public string Icon_Rtexture;
        public string DisableIcon_Rtexture;
        public string Icon_AssetBundleName;
    }
}
