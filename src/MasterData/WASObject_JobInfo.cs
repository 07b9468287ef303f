/*
 * Plain record of one job slot for an account: the assigned members, the gold reward and its cap,
 * the duration, an end time kept as a string, and the chapter, episode and spot unlock values.
 */
using System;

namespace MasterData
{
	public class WASObject_JobInfo
	{
		public UInt64 account_idx;
		public UInt32 job_slot_master_id;
		public UInt32 job_background_master_id;
		public UInt32 job_reward_gold;
		public UInt32 job_status;
		public string job_end_datetime;
		public UInt32 job_member_master_id1;
		public UInt32 job_member_master_id2;
		public UInt32 job_member_master_id3;
		public UInt32 job_reward_member_master_id;
		public UInt32 job_time_min;
		public UInt32 job_reward_gold_max;
		public UInt32 job_unlock_chapter;
		public UInt32 job_unlock_episode;
		public UInt32 job_unlock_spot;
	}
}
