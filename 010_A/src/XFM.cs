namespace A
{
	internal sealed class XFM
	{
		/// <summary>
		/// One process-wide slot, shared by all threads, default until assigned.
		/// </summary>
		internal static UHM I;
	}
}
