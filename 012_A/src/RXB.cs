namespace A
{
	/// <summary>
	/// Named only by 012_A's helper CEC (the length of an array of them); no file shows a member of it.
	/// </summary>
	internal interface RXB
	{
	}
}
