namespace A
{
	/// <summary>
	/// The state of a task row in the transfer table (UQK.TC). JTI sets 0 when it lists the task, 1
	/// when the task starts and 2 when it ends.
	/// </summary>
	public enum DRK
	{
		Idle = 0,
		Running = 1,
		Finished = 2,
		Failed = 3,
		Stopping = 4,
		Stopped = 5,
		Cancel = 6,
		Selected = 7,
	}
}
