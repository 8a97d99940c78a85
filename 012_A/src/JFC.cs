using System.Net;

namespace A
{
	internal sealed class JFC
	{
		/// <summary>
		/// Null passes through. Any other request type throws InvalidCastException.
		/// </summary>
		internal static HttpWebRequest I(object value)
		{
			return (HttpWebRequest)value;
		}
	}
}
