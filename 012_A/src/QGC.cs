using ZALRELIN.Device.DeviceInfoManager;

namespace A
{
	internal sealed class QGC
	{
		/// <summary>
		/// Negative length throws OverflowException. Slots start at the VOH default.
		/// </summary>
		internal static VOH[] I(int length)
		{
			return new VOH[length];
		}
	}
}
