namespace A
{
	internal sealed class JEC
	{
		/// <summary>
		/// Negative length throws OverflowException. Every slot starts null.
		/// </summary>
		internal static string[] I(int length)
		{
			return new string[length];
		}
	}
}
