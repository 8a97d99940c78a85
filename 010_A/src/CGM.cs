namespace A
{
	internal sealed class CGM
	{
		/// <summary>
		/// Zero gives an empty array; a negative length throws OverflowException.
		/// </summary>
		internal static char[] I(int length)
		{
			return new char[length];
		}
	}
}
