using System;

namespace A
{
	internal sealed class TDC
	{
		/// <summary>
		/// Compares ticks only. Kind is ignored, so no time zone conversion happens.
		/// </summary>
		internal static bool I(DateTime left, DateTime right)
		{
			return left < right;
		}
	}
}
