namespace A
{
	/// <summary>
	/// The kind of a change to a DataItemList (DWD.I). Add, Remove/RemoveAt and Clear give
	/// ListInsert, ListRemove and ListClear, which mark a list's owner changed (012, and 008's CC, Rc
	/// and Qc, three kinds in one case); ListAdd, which loads, gives AB, which does not. 001 sets an
	/// item's owner on both ways in: on BB and AB in MBG, on CB and BB in NCG/MCG/TCG, so BB is the
	/// insert and AB and CB the load.
	/// </summary>
	public enum ZVD
	{
		ListInsert = 1,
		ListRemove = 2,
		ListClear = 3,
		AB = 4,

		BB = ListInsert,
		CB = AB,
		Rc = ListInsert,
		Qc = ListRemove,
		CC = ListClear,
	}
}
