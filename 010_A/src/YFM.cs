namespace A
{
	internal sealed class YFM
	{
		/// <summary>
		/// One process-wide slot, shared by all threads, default until assigned.
		/// </summary>
		internal static THM I;
	}
}
