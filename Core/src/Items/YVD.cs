namespace A
{
	/// <summary>
	/// The state of a data item (XVD.BU), with the values of a data row's state: 009_A's EUI saves a
	/// folder it has just made when its state is (YVD)4, so 4 is added. A new item is added; loading
	/// accepts it (YQ) into unchanged. The parts' names:
	/// - Unchanged: C (009 ETI saves a contact only when it is not C), ON (008) and Syncable (012),
	///   the state in which a list change marks the owner changed.
	/// - Added: I (002), AB (001).
	/// - Deleted: J (002), DB and BB (001), F (009 ETI skips F values).
	/// - Modified: K, Modified, HZ (001).
	/// ReadOnly, TransferToDevice and TransferToHost are only compared with; no part gives an item
	/// those states, so they have values of their own.
	/// </summary>
	public enum YVD
	{
		Detached = 1,
		Unchanged = 2,
		Added = 4,
		Deleted = 8,
		Modified = 16,
		ReadOnly = 32,
		TransferToDevice = 64,
		TransferToHost = 128,

		C = Unchanged,
		ON = Unchanged,
		Syncable = Unchanged,
		I = Added,
		AB = Added,
		J = Deleted,
		DB = Deleted,
		BB = Deleted,
		F = Deleted,
		K = Modified,
		HZ = Modified,
	}
}
