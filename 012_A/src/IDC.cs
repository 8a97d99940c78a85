namespace A
{
	internal sealed class IDC
	{
		/// <summary>
		/// Null parts count as empty, e.g. "x", null, "y" gives "xy".
		/// </summary>
		internal static string I(string first, string second, string third)
		{
			return first + second + third;
		}
	}
}
