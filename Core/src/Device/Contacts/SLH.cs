namespace A
{
	/// <summary>
	/// The kind of an account. 009_A's ETI gives B (a local account) folder-less groups. 007's
	/// AccountKind: Local = B, Remote (any other account) = None.
	/// </summary>
	public enum SLH
	{
		None = 0,
		B = 1,

		Local = B,
		Remote = None,
	}
}
