using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class GEC
	{
		/// <summary>
		/// Throws InvalidCastException when value is not a JXB.
		/// </summary>
		internal static JXB I(object value)
		{
			return (JXB)value;
		}
	}
}
