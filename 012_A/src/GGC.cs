using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class GGC
	{
		/// <summary>
		/// Throws InvalidCastException when value is not an XAC.
		/// </summary>
		internal static XAC I(object value)
		{
			return (XAC)value;
		}
	}
}
