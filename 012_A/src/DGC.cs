using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class DGC
	{
		/// <summary>
		/// Throws InvalidCastException when value is not an EBC.
		/// </summary>
		internal static EBC I(object value)
		{
			return (EBC)value;
		}
	}
}
