using System;

namespace A
{
	/// <summary>One address of a message (XAK.am, ZAK.aq): the text r.</summary>
	internal struct RAK
	{
		public IntPtr r;
	}
}
