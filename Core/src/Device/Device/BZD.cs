namespace A
{
	/// <summary>A session request on a connection (RYD.VB); 009_A's JTI asks (BZD)1 after a restore.</summary>
	public enum BZD
	{
		None = 0,
		Restore = 1,
	}
}
