using ZALRELIN.Device.DeviceInfoManager;

namespace A
{
	internal sealed class RGC
	{
		/// <summary>
		/// Overwrites the caller's variable with default(VOH), whatever it held before.
		/// </summary>
		internal static void I(ref VOH value)
		{
			value = default(VOH);
		}
	}
}
