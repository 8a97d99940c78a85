using System;

namespace A
{
	/// <summary>
	/// What a data set can do (QJK.PB; 006_A's twin: SyncFeature with Pull and Push). No part reads
	/// it. Pull is F, Get (011's Save | Get) and ReadOnly (012's read-only backup); Push is B, Save and
	/// Writable (002 takes Writable off its lists' F | B and keeps F). The other names have no reader
	/// and no evidence of their value, so each has a bit of its own.
	/// </summary>
	[Flags]
	public enum SJK
	{
		None = 0,
		F = 1,
		B = 2,
		AllSynced = 4,
		Async = 8,
		BackupItem = 16,
		CommonAppStorage = 32,
		Hardware = 64,
		Phone = 128,
		Z = 256,
		zC = 512,
		I = 1024,
		AB = 2048,
		CB = 4096,

		Pull = F,
		Get = F,
		ReadOnly = F,
		Push = B,
		Save = B,
		Writable = B,
	}
}
