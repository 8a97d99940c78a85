using System;

namespace A
{
	/// <summary>A message's fields: SN, TN and UN texts, kind VN, time WN, state XN, BO read.</summary>
	public interface QOH
	{
		string SN { get; set; }

		string TN { get; set; }

		string UN { get; set; }

		SOH VN { get; set; }

		DateTime WN { get; set; }

		WOH XN { get; set; }

		bool BO { get; set; }
	}
}
