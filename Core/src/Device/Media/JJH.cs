using System;

namespace A
{
	/// <summary>
	/// What a data set is (IJH.IB; each plug-in gives its own). 009_A's EUI tests bit 1, which its
	/// readable twin calls CatalogCapability.FolderPath: the set keeps its items' folder paths. Of the
	/// sets EUI copies (LMH.QB), 002_A's app files (Application) are grouped by their folders and
	/// 011_A's file system (Storage) is scanned by folder: both carry the bit.
	/// </summary>
	[Flags]
	public enum JJH
	{
		None = 0,
		FolderPath = 1,
		Storage = FolderPath | 2,
		Application = FolderPath | 4,
		CircleRecord = 8,
		UbfVmg = 16,
		Partition = 32,
		NFE = 64,
		CB = 128,
	}
}
