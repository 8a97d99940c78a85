using System;

namespace A
{
	/// <summary>Tells that a call history changed (NKH's event NE).</summary>
	public delegate void SKH(object sender, EventArgs e);
}
