using System;

namespace A
{
	/// <summary>A date of a contact: SG.</summary>
	public interface VLH
	{
		YVD BU { get; }

		DateTime SG { get; }

		void RT();

		void TT();
	}
}
