namespace A
{
	internal sealed class UGC
	{
		/// <summary>
		/// Static and shared by all callers. Holds its default until assigned.
		/// </summary>
		internal static LCC I;
	}
}
