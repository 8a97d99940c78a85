namespace A
{
	internal sealed class SCC
	{
		/// <summary>
		/// Static and shared by all callers. Null until assigned.
		/// </summary>
		internal static object I;
	}
}
