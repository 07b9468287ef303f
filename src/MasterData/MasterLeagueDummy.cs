/*
 * Holds one league dummy row whose text Type is read through WinType to tell whether the row is a
 * win entry.
 */
namespace MasterData
{
    [System.Serializable]
    public class MasterLeagueDummy
    {
        public uint ID;
        public uint LeagueID;
        public string Type;
        public uint StreakMin;
        public uint StreakMax;
        public float FameAdjuster;
        public uint PoolID;

        /// <summary>
        /// Compares after ToLower, so "Win" or "WIN" also give true; any other text gives false,
        /// and a null Type throws on the ToLower call.
        /// </summary>
        public bool WinType
        {
            get
            {
                string Type2 = Type.ToLower();

                if (Type2 == "win")
                {
                    return true;
                }

                return false;
            }
        }
    }
}
