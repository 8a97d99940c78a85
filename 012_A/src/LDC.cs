using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class LDC
	{
		/// <summary>
		/// Throws InvalidCastException when value is not a QWB delegate.
		/// </summary>
		internal static QWB I(object value)
		{
			return (QWB)value;
		}
	}
}
