using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class DEC
	{
		/// <summary>
		/// Null array throws. The length is never negative, so conversion is exact.
		/// </summary>
		internal static nuint I(QXB[] array)
		{
			return (nuint)array.Length;
		}
	}
}
