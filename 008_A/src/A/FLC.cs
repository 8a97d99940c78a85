namespace A
{
	internal sealed class FLC
	{
		/// <summary>
		/// HIC's == (every side the same).
		/// </summary>
		internal static bool I(HIC first, HIC second)
		{
			return first == second;
		}
	}
}
