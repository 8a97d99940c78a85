using ZALRELIN.Device.MediaManager;

namespace A
{
	internal sealed class ZDC
	{
		/// <summary>
		/// Returns null instead of throwing when value is not a DKH.
		/// </summary>
		internal static DKH I(object value)
		{
			return value as DKH;
		}
	}
}
