using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class NGC
	{
		/// <summary>
		/// Null array throws. The length is never negative, so conversion is exact.
		/// </summary>
		internal static nuint I(SmsRecord[] array)
		{
			return (nuint)array.Length;
		}
	}
}
