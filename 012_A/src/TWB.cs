using System;
using System.IO;
using WUL.Tar;

namespace A
{
	/// <summary>
	/// An entry of a tar archive (WUL.Tar's TarInputStream and TarOutputStream): its header, read
	/// from a header block or made for a name or a file. The obfuscator gave Name, Size, the header,
	/// IsDirectory, the header writer and the name factory one name, I; here they have their own.
	/// </summary>
	public class TWB
	{
		private readonly TarHeader header;

		/// <summary>An entry from a header block as read from an archive.</summary>
		public TWB(byte[] headerBuffer)
		{
			this.header = new TarHeader();
			this.header.ParseBuffer(headerBuffer);
		}

		private TWB(TarHeader header)
		{
			this.header = header;
		}

		/// <summary>
		/// An entry of the name given, written now: a name ending in '/' is a folder, anything else
		/// a file whose size the caller sets before it is written.
		/// </summary>
		public static TWB CreateTarEntry(string name)
		{
			TarHeader header = new TarHeader();
			header.Name = name;
			header.ModTime = DateTime.UtcNow;
			header.TypeFlag = name.EndsWith("/") ? TarHeader.TypeDirectory : TarHeader.TypeNormal;
			header.Mode = name.EndsWith("/") ? 493 : 420;
			return new TWB(header);
		}

		/// <summary>
		/// An entry of a file or folder on disk: its path with '/' between its parts and no root,
		/// its size and its last write time.
		/// </summary>
		public static TWB Z(string fileName)
		{
			string name = fileName.Replace(Path.DirectorySeparatorChar, '/');
			string root = Path.GetPathRoot(fileName);
			if (!string.IsNullOrEmpty(root))
			{
				name = name.Substring(root.Length);
			}
			bool folder = Directory.Exists(fileName);
			TWB entry = CreateTarEntry(folder && !name.EndsWith("/") ? name + "/" : name.TrimStart('/'));
			entry.header.ModTime = folder ? Directory.GetLastWriteTimeUtc(fileName) : File.GetLastWriteTimeUtc(fileName);
			entry.header.Size = folder ? 0 : new FileInfo(fileName).Length;
			return entry;
		}

		public TarHeader TarHeader
		{
			get { return this.header; }
		}

		public string Name
		{
			get { return this.header.Name; }
			set { this.header.Name = value; }
		}

		public long Size
		{
			get { return this.header.Size; }
			set { this.header.Size = value; }
		}

		public bool IsDirectory
		{
			get { return this.header.TypeFlag == TarHeader.TypeDirectory || this.header.Name.EndsWith("/"); }
		}

		/// <summary>Writes the header into one 512-byte block.</summary>
		public void WriteEntryHeader(byte[] outBuffer)
		{
			this.header.WriteHeader(outBuffer);
		}
	}
}
