using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class AGC
	{
		/// <summary>
		/// Throws InvalidCastException when value is not a PAC.
		/// </summary>
		internal static PAC I(object value)
		{
			return (PAC)value;
		}
	}
}
