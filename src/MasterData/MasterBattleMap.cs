/*
 * Serializable row pairing an int ID with a map name string, with no logic.
 */
namespace MasterData
{
    [System.Serializable]
    public class MasterBattleMap
    {
        public int ID;
        public string Map;
    }
}
