using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class ZEC
	{
		/// <summary>
		/// Throws InvalidCastException when value is not an HZB.
		/// </summary>
		internal static HZB I(object value)
		{
			return (HZB)value;
		}
	}
}
