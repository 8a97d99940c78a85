using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class UEC
	{
		/// <summary>
		/// Throws InvalidCastException when value is not an AZB.
		/// </summary>
		internal static AZB I(object value)
		{
			return (AZB)value;
		}
	}
}
