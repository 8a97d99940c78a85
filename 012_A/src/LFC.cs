using System.Net;

namespace A
{
	internal sealed class LFC
	{
		/// <summary>
		/// Static and shared by all callers. Null until assigned.
		/// </summary>
		internal static HttpWebResponse I;
	}
}
