namespace A
{
	/// <summary>
	/// Where an order or a registration came from (DVI keeps it for the usage data): the
	/// registration window at the start, the copy button or a menu item. default(IRK), 0, is none
	/// yet.
	/// </summary>
	public enum IRK
	{
		Startup = 1,
		CopyButton = 2,
		MenuItem = 3,
	}
}
