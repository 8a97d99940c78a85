using System.Text;

namespace A
{
	internal sealed class WDC
	{
		/// <summary>
		/// Static and shared by all callers. Null until assigned.
		/// </summary>
		internal static StringBuilder I;
	}
}
