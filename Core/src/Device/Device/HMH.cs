using System.IO;

namespace A
{
	/// <summary>
	/// A phone's file system (006_A's twin: MobileFileSystem): DB opens a file, Z copies one out to
	/// a target entry, I copies one in from a source entry, VB drops the queued copies, UB joins paths.
	/// </summary>
	public interface HMH
	{
		IMH UB { get; }

		Stream DB(string path, PUK mode, FileOptions options);

		MMK Z(string path, VYJ target, BKK callback, object state);

		MMK I(string path, ZYJ source, BKK callback, object state);

		void VB();
	}
}
