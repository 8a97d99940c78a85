namespace A
{
	internal sealed class HFC
	{
		/// <summary>
		/// Negative length throws OverflowException. Every char starts as '\0'.
		/// </summary>
		internal static char[] I(int length)
		{
			return new char[length];
		}
	}
}
