using System;

namespace A
{
	/// <summary>
	/// The flags of an installed app (UJH.YC) and of its install (UJH.WB). 009_A's ATI installs with
	/// None and leaves an app flagged 4 on the phone; no part names that flag.
	/// </summary>
	[Flags]
	public enum ZJH
	{
		None = 0,
	}
}
