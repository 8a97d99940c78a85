using System;

namespace A
{
	/// <summary>
	/// The category of a log line (OUK.I). 002_A logs device details as Info, 001_A a failed
	/// write as CB, 009_A installer runs as Installer and its transfer timings as (NUK)1; LoggingMask
	/// takes in every category.
	/// </summary>
	[Flags]
	public enum NUK
	{
		Info = 1,
		Error = 2,
		Installer = 4,
		CB = 8,

		LoggingMask = Info | Error | Installer | CB,
	}
}
