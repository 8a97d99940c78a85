using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class YCC
	{
		/// <summary>
		/// Ordinal, case-sensitive comparison. Two nulls compare equal.
		/// </summary>
		internal static bool I(string left, string right)
		{
			return left == right;
		}
	}
}
