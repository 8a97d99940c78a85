using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class VEC
	{
		/// <summary>
		/// Throws InvalidCastException when value is not a CZB.
		/// </summary>
		internal static CZB I(object value)
		{
			return (CZB)value;
		}
	}
}
