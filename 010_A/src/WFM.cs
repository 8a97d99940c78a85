namespace A
{
	internal sealed class WFM
	{
		/// <summary>
		/// Clears the caller's variable through ref to VNM's default.
		/// </summary>
		internal static void I(ref VNM value)
		{
			value = default(VNM);
		}
	}
}
