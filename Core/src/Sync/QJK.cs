namespace A
{
	/// <summary>
	/// A data set that loads from its device (006_A's twin: ISyncProvider). KB starts a load,
	/// SyncState and SyncVersion tell where it is, PB what it can do.
	/// </summary>
	public interface QJK
	{
		MMK KB(BKK callback, object state);

		RJK SyncState { get; }

		int SyncVersion { get; }

		SJK PB { get; }
	}
}
