namespace A
{
	internal sealed class DDC
	{
		/// <summary>
		/// Negative length throws OverflowException. Every byte starts as zero.
		/// </summary>
		internal static byte[] I(int length)
		{
			return new byte[length];
		}
	}
}
