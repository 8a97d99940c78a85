namespace A
{
	/// <summary>
	/// The structure whose type handle and reset 011_A's unused helpers give (YBKTypeHandle,
	/// YBKReset); no file shows a member of it.
	/// </summary>
	internal struct YBK
	{
	}
}
