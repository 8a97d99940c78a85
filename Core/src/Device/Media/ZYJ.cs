using System.IO;

namespace A
{
	/// <summary>
	/// Where a copy in comes from (006_A's ISourceFileEntry): PB opens it for reading (OpenForRead
	/// under 006_A's name, EntryStreams), Length is the number of bytes it holds.
	/// </summary>
	public interface ZYJ
	{
		Stream PB(FileOptions options);

		long Length { get; }
	}
}
