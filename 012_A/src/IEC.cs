using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class IEC
	{
		/// <summary>
		/// Negative length throws OverflowException. Slots start at the QXB default.
		/// </summary>
		internal static QXB[] I(int length)
		{
			return new QXB[length];
		}
	}
}
