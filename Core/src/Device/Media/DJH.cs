using System;

namespace A
{
	/// <summary>
	/// A file or folder's flags. 001_A gives a new playlist Z | AB | HZ and a new track HZ, and sets
	/// and tests JZ on a change; 012_A gives a folder (DJH)391, which holds those three bits, and keeps
	/// bit 8 across a reset, as 001_A keeps JZ: HZ 1, Z 2, AB 4, JZ 8. I (011), Default (012) and
	/// Messages (002) are each one part's default; no file pairs them: bits of their own.
	/// </summary>
	[Flags]
	public enum DJH
	{
		None = 0,
		HZ = 1,
		Z = 2,
		AB = 4,
		JZ = 8,
		I = 16,
		Default = 32,
		Messages = 64,
	}
}
