using System.Collections.Generic;

using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class PEC
	{
		/// <summary>
		/// Static and shared by all callers. Null until assigned.
		/// </summary>
		internal static List<CalllogItem> I;
	}
}
