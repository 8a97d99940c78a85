namespace A
{
	internal sealed class RFM
	{
		/// <summary>
		/// One process-wide slot, shared by all threads, default until assigned.
		/// </summary>
		internal static KJM I;
	}
}
