namespace A
{
	/// <summary>
	/// A message's options word as the PC-connectivity API gives it (XAK.Z, ZAK.Z): AB its status
	/// (the low byte), I the format of its body (the next byte; 1 is text).
	/// </summary>
	internal static class PAK
	{
		internal static int AB(int options)
		{
			return options & 0xFF;
		}

		internal static int I(int options)
		{
			return (options >> 8) & 0xFF;
		}
	}
}
