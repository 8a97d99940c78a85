using System;

namespace A
{
	/// <summary>
	/// Whether a field label is built in or the user's (flags: 002_A looks labels up with
	/// Predefined | Custom where 012_A passes WC). The plug-ins' default for a catalogue label is
	/// Predefined: I (012), QH (011). 009_A's ETI gives a label of kind C by its number, any other by
	/// its name, so C is Predefined too. SH (012: a label made for an unknown key) is Custom.
	/// </summary>
	[Flags]
	public enum ZKH
	{
		Predefined = 1,
		Custom = 2,
		All = Predefined | Custom,

		I = Predefined,
		QH = Predefined,
		C = Predefined,
		SH = Custom,
		WC = All,
	}
}
