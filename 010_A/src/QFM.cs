namespace A
{
	internal sealed class QFM
	{
		/// <summary>
		/// One process-wide slot, shared by all threads, default until assigned.
		/// </summary>
		internal static HMM I;
	}
}
