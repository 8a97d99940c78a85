using System.IO;

namespace A
{
	/// <summary>A phone's file system (006_A's twin: MobileFileSystem): DB opens a file, UB its path rules.</summary>
	public interface HMH
	{
		IMH UB { get; }

		Stream DB(string path, PUK mode, FileOptions options);
	}
}
