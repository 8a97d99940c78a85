using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class QDC
	{
		/// <summary>
		/// Returns null instead of throwing when value is not a UWB.
		/// </summary>
		internal static UWB I(object value)
		{
			return value as UWB;
		}
	}
}
