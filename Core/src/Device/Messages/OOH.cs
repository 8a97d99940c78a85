using System;

namespace A
{
	/// <summary>A message thread: its messages IT, numbers HO, time WN.</summary>
	public interface OOH
	{
		MOH IT { get; }

		string[] HO { get; }

		DateTime WN { get; }
	}
}
