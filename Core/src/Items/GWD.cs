namespace A
{
	/// <summary>
	/// Named only as a static slot by helpers (001_A's SharedProvider, 012_A's FFC); no file shows a
	/// member of it.
	/// </summary>
	internal interface GWD
	{
	}
}
