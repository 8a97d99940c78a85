namespace A
{
	internal sealed class UDC
	{
		/// <summary>
		/// Static and shared by all callers. Null until assigned.
		/// </summary>
		internal static byte[] I;
	}
}
