using System.IO;

namespace A
{
	/// <summary>
	/// Where a copy out goes (006_A's ITargetFileEntry): QB opens it for writing; OpenForWrite is the
	/// same under 006_A's name (EntryStreams).
	/// </summary>
	public interface VYJ
	{
		Stream QB(FileOptions options);
	}
}
