namespace A
{
	/// <summary>
	/// Named only by 012_A's helper YEC (a cast); no file shows a member of it.
	/// </summary>
	internal interface DZB
	{
	}
}
