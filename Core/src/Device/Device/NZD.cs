namespace A
{
	/// <summary>Options of a device request (RYD.UB, RYD.VB).</summary>
	public enum NZD
	{
		None = 0,
	}
}
