using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class REC
	{
		/// <summary>
		/// Throws InvalidCastException when value is not an XYB.
		/// </summary>
		internal static XYB I(object value)
		{
			return (XYB)value;
		}
	}
}
