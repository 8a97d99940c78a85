namespace A
{
	internal sealed class QFC
	{
		/// <summary>
		/// A null array throws ArgumentNullException. Null elements count as empty.
		/// </summary>
		internal static string I(string[] values)
		{
			return string.Concat(values);
		}
	}
}
