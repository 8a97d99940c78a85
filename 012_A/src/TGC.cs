using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class TGC
	{
		/// <summary>
		/// Static and shared by all callers. Holds its default until assigned.
		/// </summary>
		internal static BB10SmsAttachRecord I;
	}
}
