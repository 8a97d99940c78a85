using System;

namespace A
{
	/// <summary>
	/// A backup file that stands for a phone (002_A's PXK, 012_A's BackupFileItem): its path NC, made
	/// PC and last written BD.
	/// </summary>
	public interface IIH
	{
		string NC { get; set; }

		DateTime PC { get; }

		DateTime BD { get; }
	}
}
