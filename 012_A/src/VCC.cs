using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class VCC
	{
		/// <summary>
		/// Throws InvalidCastException when value is not a JWB.
		/// </summary>
		internal static JWB I(object value)
		{
			return (JWB)value;
		}
	}
}
