namespace A
{
	internal sealed class QEC
	{
		/// <summary>
		/// Static and shared by all callers. Holds its default until assigned.
		/// </summary>
		internal static MMK I;
	}
}
