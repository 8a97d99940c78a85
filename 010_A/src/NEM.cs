using System;

namespace A
{
	internal sealed class NEM
	{
		/// <summary>
		/// Null passes through; other delegate types throw InvalidCastException.
		/// </summary>
		internal static EventHandler I(object value)
		{
			return (EventHandler)value;
		}
	}
}
