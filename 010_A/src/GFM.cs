namespace A
{
	internal sealed class GFM
	{
		/// <summary>
		/// Clears the caller's variable through ref to YOM's default.
		/// </summary>
		internal static void I(ref YOM value)
		{
			value = default(YOM);
		}
	}
}
