namespace A
{
	internal sealed class LEC
	{
		/// <summary>
		/// Negative length throws OverflowException. Every slot starts null.
		/// </summary>
		internal static object[] I(int length)
		{
			return new object[length];
		}
	}
}
