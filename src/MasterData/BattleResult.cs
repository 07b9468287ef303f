
/*
 * Holds the outcome of one battle as a plain record: before and after values for league, fame,
 * level and experience side by side, win and loss counts, reward arrays and extra id lists. Only
 * IsWin derives anything from the fields.
 */
namespace MasterData
{
    public class BattleResult
    {
        public uint result                      { get; set; }
        public uint star_count                  { get; set; }
        public int reward_fame                  { get; set; }
		public uint old_league_master_id		{ get; set; }
		public uint old_fame	                { get; set; }
		public uint old_level	                { get; set; }
		public uint old_exp		                { get; set; }
		public uint old_max_exp	                { get; set; }
		public uint new_league_master_id	    { get; set; }
		public uint new_fame	                { get; set; }
		public uint new_level	                { get; set; }
		public uint new_exp		                { get; set; }
		public uint new_max_exp	                { get; set; }
		public uint challengeWinCount		    { get; set; }
		public uint challengeLoseCount		    { get; set; }

		public BaseReward[] rewards;
		public BaseReward[] rewards_highest_league;
		public BaseReward[] rewards_highest_fame;

		public uint[] performance_ids;

		public uint[] hot_event_pvp;

		public uint add_family_fame;

		/// <summary>
		/// A result code of 2 counts as a win; every other value, 0 included, reads as not won.
		/// </summary>
		public bool IsWin
		{
			get 
			{
				return result == 2;
			}
		}

	}
}
