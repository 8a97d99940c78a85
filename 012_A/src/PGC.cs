using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class PGC
	{
		/// <summary>
		/// Negative length throws OverflowException. Slots start at their default.
		/// </summary>
		internal static BB10SmsAttachRecord[] I(int length)
		{
			return new BB10SmsAttachRecord[length];
		}
	}
}
