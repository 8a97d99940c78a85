namespace A
{
	/// <summary>What a call history can do (NKH's IB): B, read only (002_A's RXK).</summary>
	public enum OKH
	{
		None = 0,
		B = 1,
	}
}
