namespace A
{
	internal sealed class BDC
	{
		/// <summary>
		/// Null passes through. Any non-string value throws InvalidCastException.
		/// </summary>
		internal static string I(object value)
		{
			return (string)value;
		}
	}
}
