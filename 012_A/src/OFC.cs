using System.Collections.Specialized;

namespace A
{
	internal sealed class OFC
	{
		/// <summary>
		/// Static and shared by all callers. Null until assigned.
		/// </summary>
		internal static NameValueCollection I;
	}
}
