using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class CFC
	{
		/// <summary>
		/// Throws InvalidCastException when value is not a JZB.
		/// </summary>
		internal static JZB I(object value)
		{
			return (JZB)value;
		}
	}
}
