namespace A
{
	/// <summary>
	/// What a commit did to an item (EKK), from the item's YVD state: none, add, delete, update
	/// (006_A's twin: None, Add, Delete, Update). 001_A's XCG names a delete HZ, and the result of a
	/// changed item that has no record yet GZ.
	/// </summary>
	public enum FKK
	{
		F = 0,
		I = 1,
		J = 2,
		K = 3,

		HZ = J,
		GZ = K,
	}
}
