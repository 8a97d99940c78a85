namespace A
{
	internal sealed class TFM
	{
		/// <summary>
		/// Compares the pointer values, not the memory they point to.
		/// </summary>
		internal static bool I(System.IntPtr first, System.IntPtr second)
		{
			return first == second;
		}
	}
}
