namespace A
{
	internal sealed class ILC
	{
		/// <summary>
		/// HIC's + (side by side).
		/// </summary>
		internal static HIC I(HIC first, HIC second)
		{
			return first + second;
		}
	}
}
