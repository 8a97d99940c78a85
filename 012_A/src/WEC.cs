using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class WEC
	{
		/// <summary>
		/// Throws InvalidCastException when value is not an FZB.
		/// </summary>
		internal static FZB I(object value)
		{
			return (FZB)value;
		}
	}
}
