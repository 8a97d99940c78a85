namespace A
{
	internal sealed class HDC
	{
		/// <summary>
		/// Null array throws. The length is never negative, so conversion is exact.
		/// </summary>
		internal static nuint I(byte[] array)
		{
			return (nuint)array.Length;
		}
	}
}
