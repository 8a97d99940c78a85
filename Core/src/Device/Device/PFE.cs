using System;

namespace A
{
	/// <summary>
	/// The error of a phone that cannot save its music library (the end of a save, CKK.Error): 009_A's
	/// DUI shows the "transfer failed" alert with the phone's name for it.
	/// </summary>
	public class PFE : Exception
	{
	}
}
