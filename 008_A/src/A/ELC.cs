namespace A
{
	internal sealed class ELC
	{
		/// <summary>
		/// Joins the texts in order; a null text counts as empty.
		/// </summary>
		internal static string I(string[] parts)
		{
			return string.Concat(parts);
		}
	}
}
