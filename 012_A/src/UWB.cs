namespace A
{
	/// <summary>
	/// Named only by 012_A's helpers PDC and QDC (casts); no file shows a member of it.
	/// </summary>
	internal interface UWB
	{
	}
}
