namespace A
{
	internal sealed class WCC
	{
		/// <summary>
		/// Null array throws. The length is never negative, so conversion is exact.
		/// </summary>
		internal static nuint I(string[] array)
		{
			return (nuint)array.Length;
		}
	}
}
