namespace A
{
	internal sealed class VEM
	{
		/// <summary>
		/// Ordinal comparison; two nulls are equal, null and empty differ.
		/// </summary>
		internal static bool I(string first, string second)
		{
			return (first == second);
		}
	}
}
