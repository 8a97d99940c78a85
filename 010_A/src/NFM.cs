namespace A
{
	internal sealed class NFM
	{
		/// <summary>
		/// One process-wide slot, shared by all threads, default until assigned.
		/// </summary>
		internal static GNM I;
	}
}
