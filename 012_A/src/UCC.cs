namespace A
{
	internal sealed class UCC
	{
		/// <summary>
		/// Null parts count as empty, e.g. null and "b" give "b".
		/// </summary>
		internal static string I(string first, string second)
		{
			return first + second;
		}
	}
}
