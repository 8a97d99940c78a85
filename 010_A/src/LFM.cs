namespace A
{
	internal sealed class LFM
	{
		/// <summary>
		/// One process-wide slot, shared by all threads, default until assigned.
		/// </summary>
		internal static ANM I;
	}
}
