using System.ComponentModel;

namespace A
{
	internal sealed class UFC
	{
		/// <summary>
		/// Null passes through. A different delegate type throws InvalidCastException.
		/// </summary>
		internal static ProgressChangedEventHandler I(object value)
		{
			return (ProgressChangedEventHandler)value;
		}
	}
}
