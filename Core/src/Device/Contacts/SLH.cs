namespace A
{
	/// <summary>The kind of an account. 009_A's ETI gives B (a local account) folder-less groups.</summary>
	public enum SLH
	{
		None = 0,
		B = 1,
	}
}
