using System.IO;

namespace A
{
	/// <summary>
	/// A file on this computer as the source of a copy in (ZYJ): PB opens it for reading, Length is
	/// its size.
	/// </summary>
	public class LYJ : ZYJ
	{
		private readonly string path;

		public LYJ(string path)
		{
			this.path = path;
		}

		public Stream PB(FileOptions options)
		{
			return new FileStream(this.path, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, options);
		}

		public long Length
		{
			get { return new FileInfo(this.path).Length; }
		}
	}
}
