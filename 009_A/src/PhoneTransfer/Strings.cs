namespace PhoneTransfer
{
	/// <summary>
	/// The program's string table (KVI) under the name the readable classes use.
	/// </summary>
	internal static class Strings
	{
		internal static string Get(int offset)
		{
			return A.KVI.I(offset);
		}
	}
}
