namespace A
{
	internal sealed class MFM
	{
		/// <summary>
		/// One process-wide slot, shared by all threads, default until assigned.
		/// </summary>
		internal static BNM I;
	}
}
