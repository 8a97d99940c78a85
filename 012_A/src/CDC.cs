using System.IO;

namespace A
{
	internal sealed class CDC
	{
		/// <summary>
		/// Null array throws. The length is never negative, so conversion is exact.
		/// </summary>
		internal static nuint I(FileInfo[] array)
		{
			return (nuint)array.Length;
		}
	}
}
