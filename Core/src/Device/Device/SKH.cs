using System;

namespace A
{
	/// <summary>Tells that a call log changed (002_A's RXK.NE, which never raises it; 012_A's MEC casts to it).</summary>
	public delegate void SKH(object sender, EventArgs e);
}
