using System;

namespace A
{
	internal sealed class ZEM
	{
		/// <summary>
		/// One process-wide slot, shared by all threads, null until assigned.
		/// </summary>
		internal static Object I;
	}
}
