/*
 * Shared constants for the job screens: animation timings, member card width, a lock-slot key
 * string and the initial max slot index.
 */
using UnityEngine;

namespace MAFIA.Job
{
	public class DefsJob
	{
		public const float jobGaugeAnimationSpeed          = 1.0f;
		public const float jobRewardUpAnimatingTime        = 1.0f;
		public const float doingJobToggleSeconds           = 60.0f;
		public const float jobMemberCardWidth              = 136.0f;
		public const float selctingMemberCardTime          = 0.5f;

		public const string jobLockSlot                    = "jobLockSlot";
		public const int    initialJobMaxSlotIndex         = 2;	// for job maxslot
	}
}
