using System;
using System.Collections;

namespace A
{
	/// <summary>A contact's list of dates: JB adds one with a label key.</summary>
	public interface OLH : IEnumerable
	{
		VLH JB(string label, DateTime date);
	}
}
