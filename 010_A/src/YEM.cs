namespace A
{
	internal sealed class YEM
	{
		/// <summary>
		/// Direct cast; throws InvalidCastException when value is not a DDM.
		/// </summary>
		internal static DDM I(object value)
		{
			return (DDM) value;
		}
	}
}
