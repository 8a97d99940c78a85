using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class GDC
	{
		/// <summary>
		/// Throws InvalidCastException when value is not a TWB.
		/// </summary>
		internal static TWB I(object value)
		{
			return (TWB)value;
		}
	}
}
