namespace A
{
	/// <summary>
	/// Named only by 012_A's helpers DEC and IEC (arrays of them); no file shows a member of it.
	/// </summary>
	internal interface QXB
	{
	}
}
