using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class BGC
	{
		/// <summary>
		/// Throws InvalidCastException when value is not an NAC.
		/// </summary>
		internal static NAC I(object value)
		{
			return (NAC)value;
		}
	}
}
