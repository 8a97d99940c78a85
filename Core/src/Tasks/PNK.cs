namespace A
{
	/// <summary>The level of a step event under the name 009_A's DUI reads (RNK casts to it).</summary>
	public interface PNK
	{
		RMK HB { get; }
	}
}
