namespace A
{
	/// <summary>
	/// The state icon of an item row in the transfer table (UQK.ZC). JTI sets 0 while an item waits,
	/// 1 while it runs, 2 when it failed and 3 when it finished.
	/// </summary>
	public enum BRK
	{
		Backup = 0,
		Copy = 1,
		Sync = 2,
		Export = 3,
	}
}
