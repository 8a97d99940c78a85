using System;

namespace A
{
	/// <summary>
	/// A file or folder's flags. 012_A sets (DJH)391, 256 and 8. Aliases: HZ (001) = 1, Z = 2,
	/// AB = 4, JZ (001) = 8 (changed), I (011) = Default = Messages = 256.
	/// </summary>
	[Flags]
	public enum DJH
	{
		None = 0,
		HZ = 1,
		Z = 2,
		AB = 4,
		JZ = 8,
		Default = 256,

		I = Default,
		Messages = Default,
	}
}
