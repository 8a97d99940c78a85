using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class SEC
	{
		/// <summary>
		/// Throws InvalidCastException when value is not a YYB.
		/// </summary>
		internal static YYB I(object value)
		{
			return (YYB)value;
		}
	}
}
