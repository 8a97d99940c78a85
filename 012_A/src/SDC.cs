namespace A
{
	internal sealed class SDC
	{
		/// <summary>
		/// Null objects become empty, e.g. "a", null, 2 gives "a2".
		/// </summary>
		internal static string I(object first, object second, object third)
		{
			return string.Concat(first, second, third);
		}
	}
}
