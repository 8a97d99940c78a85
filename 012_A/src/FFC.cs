namespace A
{
	internal sealed class FFC
	{
		/// <summary>
		/// Static and shared by all callers. Holds its default until assigned.
		/// </summary>
		internal static GWD I;
	}
}
