namespace A
{
	internal sealed class EFM
	{
		/// <summary>
		/// Clears the caller's variable through ref to IDM's default.
		/// </summary>
		internal static void I(ref IDM value)
		{
			value = default(IDM);
		}
	}
}
