namespace A
{
	internal sealed class CFM
	{
		/// <summary>
		/// One process-wide slot, shared by all threads, default until assigned.
		/// </summary>
		internal static PLM I;
	}
}
