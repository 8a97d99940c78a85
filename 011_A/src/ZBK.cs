namespace A
{
	/// <summary>
	/// The structure whose type handle 011_A's unused helper ZBKTypeHandle gives; no file shows a
	/// member of it.
	/// </summary>
	internal struct ZBK
	{
	}
}
