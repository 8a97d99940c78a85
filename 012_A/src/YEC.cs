using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class YEC
	{
		/// <summary>
		/// Throws InvalidCastException when value is not a DZB.
		/// </summary>
		internal static DZB I(object value)
		{
			return (DZB)value;
		}
	}
}
