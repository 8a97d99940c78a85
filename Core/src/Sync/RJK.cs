namespace A
{
	/// <summary>
	/// Where a data set's load stands (QJK.SyncState; 006_A's twin: SyncStatus). 009_A's JTI fixes two
	/// values: (RJK)2 is loaded, and on (RJK)4 it tries the load once more, so 4 is failed; 3 is a
	/// load stopped on a cancel. The parts' names for each value:
	/// - None: F, NotStarted (011), Idle (003).
	/// - Synchronizing: I (002, 012, 001 LBG), Syncing, Running, Started, Sent, WaitingFromServer,
	///   AB and DB (001).
	/// - Completed: B, Complete, Synced, Synchronized, OK, Loaded, Recieved, JB (012), CB (001 SCG),
	///   GB (001 LBG), MobileDeviceConversationDone (009), and Loading, which 008's NIC sets where its
	///   twin 002 VXK sets B.
	/// - Stopped: Z (001 LBG's stopped load).
	/// - Failed: D, Failed, Fail, NotSynchronized (002 AAL), zC (012), BB (001 SCG), KB (001 LBG).
	/// I is settled this way: 001's SCG also wrote I for its stopped load, which is LBG's Z; SCG now
	/// writes Z, and I stays the load running, as everywhere else.
	/// </summary>
	public enum RJK
	{
		None = 0,
		Synchronizing = 1,
		Completed = 2,
		Stopped = 3,
		Failed = 4,

		F = None,
		NotStarted = None,
		Idle = None,
		I = Synchronizing,
		Syncing = Synchronizing,
		Running = Synchronizing,
		Started = Synchronizing,
		Sent = Synchronizing,
		WaitingFromServer = Synchronizing,
		AB = Synchronizing,
		DB = Synchronizing,
		B = Completed,
		Complete = Completed,
		Synced = Completed,
		Synchronized = Completed,
		OK = Completed,
		Loaded = Completed,
		Loading = Completed,
		Recieved = Completed,
		MobileDeviceConversationDone = Completed,
		JB = Completed,
		CB = Completed,
		GB = Completed,
		Z = Stopped,
		D = Failed,
		Fail = Failed,
		NotSynchronized = Failed,
		zC = Failed,
		BB = Failed,
		KB = Failed,
	}
}
