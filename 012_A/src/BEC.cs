using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class BEC
	{
		/// <summary>
		/// Throws InvalidCastException when value is not an FXB.
		/// </summary>
		internal static FXB I(object value)
		{
			return (FXB)value;
		}
	}
}
