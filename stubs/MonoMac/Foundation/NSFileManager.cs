// Stands in for MonoMac.Foundation.NSFileManager: the file system of this machine.
using System.IO;

namespace MonoMac.Foundation
{
	public class NSFileManager : NSObject
	{
		public static NSFileManager DefaultManager { get; } = new NSFileManager();

		/// <summary>True for a file or a folder, as fileExistsAtPath:.</summary>
		public bool FileExists(string path)
		{
			return File.Exists(path) || Directory.Exists(path);
		}
	}
}
