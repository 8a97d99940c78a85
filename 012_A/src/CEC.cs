using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class CEC
	{
		/// <summary>
		/// Null array throws. The length is never negative, so conversion is exact.
		/// </summary>
		internal static nuint I(RXB[] array)
		{
			return (nuint)array.Length;
		}
	}
}
