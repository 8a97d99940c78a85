using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class EEC
	{
		/// <summary>
		/// Returns null instead of throwing when value is not an LKH.
		/// </summary>
		internal static LKH I(object value)
		{
			return value as LKH;
		}
	}
}
