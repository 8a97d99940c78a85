using System.IO;

namespace A
{
	internal sealed class KDC
	{
		/// <summary>
		/// Static and shared by all callers. Null until assigned.
		/// </summary>
		internal static StreamWriter I;
	}
}
