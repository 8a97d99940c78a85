namespace A
{
	internal sealed class JFM
	{
		/// <summary>
		/// One process-wide slot, shared by all threads, default until assigned.
		/// </summary>
		internal static ULM I;
	}
}
