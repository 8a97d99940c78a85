namespace A
{
	internal sealed class ADC
	{
		/// <summary>
		/// Ordinal, case-sensitive comparison. True when exactly one side is null.
		/// </summary>
		internal static bool I(string left, string right)
		{
			return left != right;
		}
	}
}
