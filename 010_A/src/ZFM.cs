namespace A
{
	internal sealed class ZFM
	{
		/// <summary>
		/// One process-wide slot, shared by all threads, default until assigned.
		/// </summary>
		internal static FNM I;
	}
}
