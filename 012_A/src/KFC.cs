using System.Net;

namespace A
{
	internal sealed class KFC
	{
		/// <summary>
		/// Static and shared by all callers. Null until assigned.
		/// </summary>
		internal static IWebProxy I;
	}
}
