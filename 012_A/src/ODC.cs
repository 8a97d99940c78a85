using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class ODC
	{
		/// <summary>
		/// Returns null instead of throwing when value is not a TWB.
		/// </summary>
		internal static TWB I(object value)
		{
			return value as TWB;
		}
	}
}
