namespace A
{
	internal sealed class VFM
	{
		/// <summary>
		/// Clears the caller's variable through ref to TQM's default.
		/// </summary>
		internal static void I(ref TQM value)
		{
			value = default(TQM);
		}
	}
}
