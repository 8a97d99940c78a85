namespace A
{
	internal sealed class YFC
	{
		/// <summary>
		/// Throws InvalidCastException when value is not a BKK.
		/// </summary>
		internal static BKK I(object value)
		{
			return (BKK)value;
		}
	}
}
