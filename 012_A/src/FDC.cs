namespace A
{
	internal sealed class FDC
	{
		/// <summary>
		/// Static and shared by all callers. Null until assigned.
		/// </summary>
		internal static string I;
	}
}
