using System.Collections.Generic;

namespace A
{
	internal sealed class CGC
	{
		/// <summary>
		/// Static and shared by all callers. Null until assigned.
		/// </summary>
		internal static List<string> I;
	}
}
