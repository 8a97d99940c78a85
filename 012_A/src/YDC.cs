using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class YDC
	{
		/// <summary>
		/// Null array throws. The length is never negative, so conversion is exact.
		/// </summary>
		internal static nuint I(SXB[] array)
		{
			return (nuint)array.Length;
		}
	}
}
