namespace A
{
	internal sealed class AFM
	{
		/// <summary>
		/// Direct cast; throws InvalidCastException when value is not a YDM.
		/// </summary>
		internal static YDM I(object value)
		{
			return (YDM) value;
		}
	}
}
