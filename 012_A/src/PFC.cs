using System.Net;

namespace A
{
	internal sealed class PFC
	{
		/// <summary>
		/// Null passes through. Any non-Cookie value throws InvalidCastException.
		/// </summary>
		internal static Cookie I(object value)
		{
			return (Cookie)value;
		}
	}
}
