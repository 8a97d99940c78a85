using System.Drawing;

using ZALRELIN.Device.DeviceInfoManager;

namespace A
{
	internal sealed class WGC
	{
		/// <summary>
		/// Overwrites the caller's Size with width 0 and height 0.
		/// </summary>
		internal static void I(ref Size value)
		{
			value = new Size();
		}
	}
}
