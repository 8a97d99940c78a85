using System.IO;

namespace A
{
	internal sealed class XGC
	{
		/// <summary>
		/// Static and shared by all callers. Null until assigned.
		/// </summary>
		internal static MemoryStream I;
	}
}
