namespace A
{
	/// <summary>
	/// When the licence check runs (FVI passes it boxed in an NSNumber): at the start, or after the
	/// registration changed.
	/// </summary>
	public enum GKE
	{
		Startup = 0,
		Changed = 1,
	}
}
