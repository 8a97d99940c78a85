using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class JDC
	{
		/// <summary>
		/// Null array throws. The length is never negative, so conversion is exact.
		/// </summary>
		internal static nuint I(TWB[] array)
		{
			return (nuint)array.Length;
		}
	}
}
