namespace A
{
	/// <summary>
	/// Named only by helpers, 009_A's JWI (a cast) and 012_A's TCC (a static slot); no file shows a
	/// member of it.
	/// </summary>
	internal interface GHC
	{
	}
}
