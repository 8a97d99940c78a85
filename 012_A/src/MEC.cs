using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class MEC
	{
		/// <summary>
		/// Throws InvalidCastException when value is not an SKH.
		/// </summary>
		internal static SKH I(object value)
		{
			return (SKH)value;
		}
	}
}
