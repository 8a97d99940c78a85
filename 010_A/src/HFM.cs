namespace A
{
	internal sealed class HFM
	{
		/// <summary>
		/// One process-wide slot, shared by all threads, default until assigned.
		/// </summary>
		internal static ALM I;
	}
}
