using System;

namespace A
{
	/// <summary>One call: number SN, time WN, duration RK, kind VQ.</summary>
	public interface QKH
	{
		string SN { get; }

		DateTime WN { get; }

		TimeSpan RK { get; }

		RKH VQ { get; }
	}
}
