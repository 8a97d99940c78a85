namespace A
{
	internal sealed class PFM
	{
		/// <summary>
		/// Nulls become empty; others use ToString, e.g. (1, "a") gives "1a".
		/// </summary>
		internal static string I(object first, object second)
		{
			return string.Concat(first, second);
		}
	}
}
