namespace A
{
	internal sealed class KFM
	{
		/// <summary>
		/// One process-wide slot, shared by all threads, default until assigned.
		/// </summary>
		internal static WLM I;
	}
}
