using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class OEC
	{
		/// <summary>
		/// Throws InvalidCastException when value is not a UXB.
		/// </summary>
		internal static UXB I(object value)
		{
			return (UXB)value;
		}
	}
}
