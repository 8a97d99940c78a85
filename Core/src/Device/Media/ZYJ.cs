using System.IO;

namespace A
{
	/// <summary>Where a copy in comes from (006_A's ISourceFileEntry): PB opens it for reading.</summary>
	public interface ZYJ
	{
		Stream PB(FileOptions options);
	}
}
