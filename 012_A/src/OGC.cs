using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class OGC
	{
		/// <summary>
		/// Static and shared by all callers. Holds its default until assigned.
		/// </summary>
		internal static SmsRecord I;
	}
}
