namespace A
{
	internal sealed class IFM
	{
		/// <summary>
		/// One process-wide slot, shared by all threads, default until assigned.
		/// </summary>
		internal static TLM I;
	}
}
