namespace A
{
	internal sealed class TCC
	{
		/// <summary>
		/// Static and shared by all callers. Holds its default until assigned.
		/// </summary>
		internal static GHC I;
	}
}
