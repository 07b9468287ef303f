/*
 * Job status codes; CJobStatus starts Ready at 0, where WASJobStatus has JOB_STATUS_NONE.
 */
namespace MAFIA.Job
{
	public enum WASJobStatus
	{
		JOB_STATUS_NONE = 0,
		JOB_STATUS_READY = 1,
		JOB_STATUS_START = 2,
		JOB_STATUS_END = 3,
		JOB_STATUS_LOCK = 4
	}

	public enum CJobStatus
	{
		Ready,
		Doing,
		Done,
		Lock
	}
}
