using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class ZFC
	{
		/// <summary>
		/// Throws InvalidCastException when value is not a KAC.
		/// </summary>
		internal static KAC I(object value)
		{
			return (KAC)value;
		}
	}
}
