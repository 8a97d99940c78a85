using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class PDC
	{
		/// <summary>
		/// Throws InvalidCastException when value is not a UWB.
		/// </summary>
		internal static UWB I(object value)
		{
			return (UWB)value;
		}
	}
}
