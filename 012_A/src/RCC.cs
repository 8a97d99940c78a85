namespace A
{
	internal sealed class RCC
	{
		/// <summary>
		/// Returns null instead of throwing when value is not a DKK.
		/// </summary>
		internal static DKK I(object value)
		{
			return value as DKK;
		}
	}
}
