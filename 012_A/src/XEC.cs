using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class XEC
	{
		/// <summary>
		/// Throws InvalidCastException when value is not a GZB.
		/// </summary>
		internal static GZB I(object value)
		{
			return (GZB)value;
		}
	}
}
