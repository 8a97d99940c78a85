using System.Drawing;

namespace A
{
	internal sealed class LGC
	{
		/// <summary>
		/// Static and shared by all callers. Null until assigned.
		/// </summary>
		internal static Image I;
	}
}
