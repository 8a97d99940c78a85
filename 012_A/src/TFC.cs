using System.Net;

namespace A
{
	internal sealed class TFC
	{
		/// <summary>
		/// Static and shared by all callers. Null until assigned.
		/// </summary>
		internal static CookieCollection I;
	}
}
