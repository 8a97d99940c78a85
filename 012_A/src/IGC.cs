using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class IGC
	{
		/// <summary>
		/// Throws InvalidCastException when value is not a KOH.
		/// </summary>
		internal static KOH I(object value)
		{
			return (KOH)value;
		}
	}
}
