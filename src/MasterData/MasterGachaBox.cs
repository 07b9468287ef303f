/*
 * Serializable row naming the asset bundle, prefab and UI grade for a box type and index.
 */
using System;

namespace MasterData
{
    [Serializable]
    public class MasterGachaBox
    {
        public string BoxType;
        public uint BoxIndex;
        public string AssetBundle;
        public string Prefab;
        public uint UiGrade;
    }
}
