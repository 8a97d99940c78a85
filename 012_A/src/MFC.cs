using System.Net;

namespace A
{
	internal sealed class MFC
	{
		/// <summary>
		/// Null passes through. Any other response type throws InvalidCastException.
		/// </summary>
		internal static HttpWebResponse I(object value)
		{
			return (HttpWebResponse)value;
		}
	}
}
