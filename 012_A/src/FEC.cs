using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class FEC
	{
		/// <summary>
		/// Throws InvalidCastException when value is not a GXB.
		/// </summary>
		internal static GXB I(object value)
		{
			return (GXB)value;
		}
	}
}
