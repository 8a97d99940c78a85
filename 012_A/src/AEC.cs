using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class AEC
	{
		/// <summary>
		/// Throws InvalidCastException when value is not a CXB.
		/// </summary>
		internal static CXB I(object value)
		{
			return (CXB)value;
		}
	}
}
