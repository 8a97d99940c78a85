namespace A
{
	internal sealed class IFC
	{
		/// <summary>
		/// Null objects become empty, others use ToString(), e.g. 1 and "b" give "1b".
		/// </summary>
		internal static string I(object first, object second)
		{
			return string.Concat(first, second);
		}
	}
}
