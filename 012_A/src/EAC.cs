using System;

namespace A
{
	/// <summary>What the unused handler CAC is told; no file shows a member of it.</summary>
	public class EAC : EventArgs
	{
	}
}
