using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class HGC
	{
		/// <summary>
		/// Throws InvalidCastException when value is not an ABC.
		/// </summary>
		internal static ABC I(object value)
		{
			return (ABC)value;
		}
	}
}
