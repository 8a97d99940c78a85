using System.IO;
using A;

namespace ZALRELIN.Device
{
	/// <summary>
	/// 006_A's names for opening a copy's source and target: OpenForRead is ZYJ.PB, OpenForWrite
	/// VYJ.QB.
	/// </summary>
	public static class EntryStreams
	{
		public static Stream OpenForRead(this ZYJ entry, FileOptions options)
		{
			return entry.PB(options);
		}

		public static Stream OpenForWrite(this VYJ entry, FileOptions options)
		{
			return entry.QB(options);
		}
	}
}
