using System;

namespace A
{
	/// <summary>What a connection may do (SYD.HC, flags); 009_A's JTI sets all six, (TYD)63.</summary>
	[Flags]
	public enum TYD
	{
		None = 0,
		All = 63,
	}
}
