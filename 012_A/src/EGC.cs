using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class EGC
	{
		/// <summary>
		/// Throws InvalidCastException when value is not an HBC.
		/// </summary>
		internal static HBC I(object value)
		{
			return (HBC)value;
		}
	}
}
