using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class XDC
	{
		/// <summary>
		/// Null array throws. The length is never negative, so conversion is exact.
		/// </summary>
		internal static nuint I(PXB[] array)
		{
			return (nuint)array.Length;
		}
	}
}
