namespace A
{
	internal sealed class SFM
	{
		/// <summary>
		/// One process-wide slot, shared by all threads, default until assigned.
		/// </summary>
		internal static BPC I;
	}
}
