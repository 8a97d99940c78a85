namespace A
{
	internal sealed class OFM
	{
		/// <summary>
		/// A null operand counts as empty, so the result is never null.
		/// </summary>
		internal static string I(string first, string second)
		{
			return first + second;
		}
	}
}
