/*
 * Records one tutorial's status for an account, keyed by tutorial id.
 */
using System;

namespace MasterData
{
	public class TutorialInfo
	{
		public UInt64 account_idx;
		public UInt32 tutorial_master_id;
		public UInt32 tutorial_status;
	}
}
