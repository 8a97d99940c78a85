using System;

namespace A
{
	/// <summary>The fields of a data-exchange item: times EQ and FQ, group key KQ, group number JQ.</summary>
	public interface HKH
	{
		DateTime EQ { get; }

		DateTime FQ { get; }

		string KQ { get; }

		int JQ { get; set; }
	}
}
