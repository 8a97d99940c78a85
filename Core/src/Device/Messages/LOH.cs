using System;

namespace A
{
	/// <summary>What JOH.YM tells.</summary>
	public class LOH : EventArgs
	{
	}
}
