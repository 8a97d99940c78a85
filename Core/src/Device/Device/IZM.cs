namespace A
{
	/// <summary>
	/// A type that 006_A's helpers (SSB, YSB) and 012_A's VFC cast to or keep in arrays; no part
	/// reads a member of it.
	/// </summary>
	public interface IZM
	{
	}
}
