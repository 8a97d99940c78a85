namespace A
{
	/// <summary>
	/// Values 0 to 3 are set explicitly, so reordering members keeps the numbers.
	/// </summary>
	public enum KWB
	{
		I = 0,
		Z = 1,
		AB = 2,
		BB = 3
	}
}
