namespace A
{
	internal sealed class FGM
	{
		/// <summary>
		/// Zero gives an empty array; a negative length throws OverflowException.
		/// </summary>
		internal static byte[] I(int length)
		{
			return new byte[length];
		}
	}
}
