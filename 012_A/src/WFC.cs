using System;

namespace A
{
	internal sealed class WFC
	{
		/// <summary>
		/// Static and shared by all callers. Null until assigned.
		/// </summary>
		internal static EventHandler I;
	}
}
