namespace A
{
	internal sealed class GLC
	{
		/// <summary>
		/// The value when it is an HIC, else null.
		/// </summary>
		internal static object I(object value)
		{
			return value is HIC ? value : null;
		}
	}
}
