namespace A
{
	internal sealed class DFM
	{
		/// <summary>
		/// One process-wide slot, shared by all threads, default until assigned.
		/// </summary>
		internal static EPC I;
	}
}
