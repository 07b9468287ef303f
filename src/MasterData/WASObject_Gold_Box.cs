/*
 * Holds one account's gold box record and turns its raw counters into a GoldBoxState for display.
 */
using System;

namespace MasterData
{
  public class WASObject_Gold_Box
  {
    public UInt32 account_idx;
    public UInt32 gold_box_master_id;
    public UInt32 play_count;
    public UInt32 league_master_id;
    public UInt32 league_pvp_box_master_id;
    public UInt32 need_play_count;
    public UInt32 status;
    public DateTime update_datetime;
    public UInt32 buy_count;

    public bool needAction = false;

    public UInt32 BuyLeagueID { get { return league_master_id; } }
    public UInt32 BoxID { get { return league_pvp_box_master_id; } }
    public UInt32 MaxCount { get { return need_play_count; } }
    public UInt32 ProgressCount { get { return play_count; } }

    public GoldBoxState State
    {
      get
      {
        // Status 1 is the counting phase: with need_play_count 5, a play_count of 5 gives REWARDED
        // and 4 gives PROGRESS. Any other status gives COOLTIME when buy_count is 0, otherwise
        // IDLE.
        if (status == 1)
        {
          if (play_count >= need_play_count)
            return GoldBoxState.REWARDED;
          else
            return GoldBoxState.PROGRESS;
        }
        else
        {
          if (buy_count == 0)
            return GoldBoxState.COOLTIME;
          else
            return GoldBoxState.IDLE;
        }
      }
    }
  }
}
