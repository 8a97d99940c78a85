using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class BFC
	{
		/// <summary>
		/// Throws InvalidCastException when value is not an IZB.
		/// </summary>
		internal static IZB I(object value)
		{
			return (IZB)value;
		}
	}
}
