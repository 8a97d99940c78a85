using System;

namespace A
{
	/// <summary>A file that stands for a phone (002_A's PXK, 012_A's BackupFileItem): its path NC, created PC and written BD.</summary>
	public interface IIH
	{
		string NC { get; }

		DateTime PC { get; }

		DateTime BD { get; }
	}
}
