using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class KGC
	{
		/// <summary>
		/// Null array throws. The length is never negative, so conversion is exact.
		/// </summary>
		internal static nuint I(BB10SmsAttachRecord[] array)
		{
			return (nuint)array.Length;
		}
	}
}
