namespace MasterData
{
    /// <summary>
    /// One league. Several leagues share a grade: League names the grade ("Bronze" ... "GodFather",
    /// as in DefsLeague), and Name is the league's own localization key.
    /// </summary>
    [System.Serializable]
    public class MasterLeagueInfo
    {
        public uint ID;
        public string League;
        public string Name;
        public string Icon;
        public string DynamicIcon;
        public string DynamicIcon_AssetBundleName;
        /// <summary>
        /// "#RRGGBB", as read by Util.HexToRGB and NGUIText.ParseColor24(color, 1).
        /// </summary>
        public string LeagueColor;
        public uint StartFame;
        public uint PromoteFame;
        public uint RelegateFame;
        public uint LeagueRewardType1;
        public uint LeagueRewardType2;
        public uint LeagueRewardAmount;
        public uint RewardDM;
        public uint RewardUserExp;
        public uint SeasonRewardGem;
        public uint CommonPerDayLimit;
        public uint RarePerDayLimit;

        public DefsLeague.LeagueGrade Grade
        {
            get { return (DefsLeague.LeagueGrade)System.Enum.Parse(typeof(DefsLeague.LeagueGrade), League); }
        }

        public string LocalLeagueNameNoColor
        {
            get { return Localization.Get(Name); }
        }

        /// <summary>
        /// The league name in the league color, as NGUI color markup: "[RRGGBB]name[-]".
        /// </summary>
        public string LocalLeagueName
        {
            get
            {
                if (string.IsNullOrEmpty(LeagueColor))
                    return LocalLeagueNameNoColor;
                return string.Format("[{0}]{1}[-]", LeagueColor.TrimStart('#'), LocalLeagueNameNoColor);
            }
        }

        public string LocalLeagueGradeName
        {
            get { return Localization.Get(League); }
        }
    }
}
