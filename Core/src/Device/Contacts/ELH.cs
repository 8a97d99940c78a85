using System;

namespace A
{
	/// <summary>
	/// What an address book supports (VKH.SE, flags): 009_A's ETI reads bit 1 (groups), 8 (several
	/// notes) and 16 (several memos). Every plug-in gives its default, none of those bits.
	/// Aliases of Default: X (002), E (011), uC (012).
	/// </summary>
	[Flags]
	public enum ELH
	{
		Default = 0,

		X = Default,
		E = Default,
		uC = Default,
	}
}
