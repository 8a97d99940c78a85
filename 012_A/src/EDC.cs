namespace A
{
	internal sealed class EDC
	{
		/// <summary>
		/// Null parts count as empty, e.g. "a", null, "b", "c" gives "abc".
		/// </summary>
		internal static string I(string first, string second, string third, string fourth)
		{
			return first + second + third + fourth;
		}
	}
}
