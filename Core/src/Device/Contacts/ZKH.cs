using System;

namespace A
{
	/// <summary>
	/// Whether a field label is built in or the user's (flags: 002_A asks for Predefined | Custom).
	/// Aliases: I (012) = Predefined; SH (012), C (009: a label shown by number) = Custom;
	/// WC (012) and QH (011) = both.
	/// </summary>
	[Flags]
	public enum ZKH
	{
		Predefined = 1,
		Custom = 2,
		All = Predefined | Custom,

		I = Predefined,
		SH = Custom,
		C = Custom,
		WC = All,
		QH = All,
	}
}
