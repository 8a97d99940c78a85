namespace A
{
	internal sealed class FFM
	{
		/// <summary>
		/// One process-wide slot, shared by all threads, default until assigned.
		/// </summary>
		internal static LDM I;
	}
}
