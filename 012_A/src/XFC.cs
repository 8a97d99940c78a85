using System;

namespace A
{
	internal sealed class XFC
	{
		/// <summary>
		/// Null passes through. A different delegate type throws InvalidCastException.
		/// </summary>
		internal static EventHandler I(object value)
		{
			return (EventHandler)value;
		}
	}
}
