namespace A
{
	internal sealed class HLC
	{
		/// <summary>
		/// HIC's - (side by side).
		/// </summary>
		internal static HIC I(HIC first, HIC second)
		{
			return first - second;
		}
	}
}
