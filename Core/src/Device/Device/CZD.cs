namespace A
{
	/// <summary>A device command (RYD.UB).</summary>
	public enum CZD
	{
		None = 0,
		Reboot = 1,
		Full = 2,
	}
}
