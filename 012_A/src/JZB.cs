namespace A
{
	/// <summary>
	/// Named only by 012_A's helper CFC (a cast); no file shows a member of it.
	/// </summary>
	internal interface JZB
	{
	}
}
