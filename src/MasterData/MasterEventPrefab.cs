/*
 * Serializable row mapping an event key to an asset bundle and a prefab.
 */
using System;

namespace MasterData
{
    [Serializable]
    public class MasterEventPrefab
    {
        public uint ID;
        public string EventKey;
        public string AssetBundle;
        public string Prefab;
    }
}
