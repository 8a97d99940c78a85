using System.IO;

namespace A
{
	internal sealed class MDC
	{
		/// <summary>
		/// Static and shared by all callers. Null until assigned.
		/// </summary>
		internal static Stream I;
	}
}
