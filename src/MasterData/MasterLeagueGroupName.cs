namespace MasterData
{
    /// <summary>
    /// One word of a league group's name; MasterTable joins a prefix, a color and a postfix row.
    /// Each field is a localization key.
    /// </summary>
    [System.Serializable]
    public class MasterLeagueGroupName
    {
        public uint ID;
        public string Prefix;
        public string Color;
        public string Postfix;
    }
}
