namespace A
{
	/// <summary>
	/// Which program runs the device layer; FVI sets it when it loads the configuration.
	/// </summary>
	internal sealed class OHE
	{
		internal static UFE I;
	}
}
