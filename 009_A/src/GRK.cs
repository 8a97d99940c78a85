namespace A
{
	/// <summary>
	/// The error code of a task row (UQK.WC). JTI maps a task's error text to 1000 ... 1013, 2000,
	/// 2001 or 3000; the names of the codes are not in the code.
	/// </summary>
	public enum GRK
	{
	}
}
