using System;

namespace A
{
	internal sealed class RDC
	{
		/// <summary>
		/// Compares ticks only. Kind is ignored, so UTC and local values can match.
		/// </summary>
		internal static bool I(DateTime left, DateTime right)
		{
			return left == right;
		}
	}
}
