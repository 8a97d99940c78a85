using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class NDC
	{
		/// <summary>
		/// Negative length throws OverflowException. Slots start at the TWB default.
		/// </summary>
		internal static TWB[] I(int length)
		{
			return new TWB[length];
		}
	}
}
