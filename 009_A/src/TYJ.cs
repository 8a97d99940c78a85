using System.IO;

namespace A
{
	/// <summary>
	/// A file on this computer as the target of a copy out (VYJ): QB creates it, with its folder, for
	/// writing. AUI copies a phone's file out into one before it packs it.
	/// </summary>
	internal class TYJ : VYJ
	{
		private readonly string path;

		public TYJ(string path)
		{
			this.path = path;
		}

		public Stream QB(FileOptions options)
		{
			string folder = Path.GetDirectoryName(this.path);
			if (!string.IsNullOrEmpty(folder))
			{
				Directory.CreateDirectory(folder);
			}
			return new FileStream(this.path, FileMode.Create, FileAccess.Write, FileShare.None, 4096, options);
		}
	}
}
