using System;
using System.IO;
using System.Threading;
using A;
using ZALRELIN.Device;

namespace Tests.DeviceBases
{
	/// <summary>A phone for the tests: a folder with its device.ini, and the file system over it.</summary>
	internal sealed class Phone : IDisposable
	{
		public readonly string Folder;
		public readonly MobileFileSystem FileSystem;

		public Phone()
		{
			this.Folder = Path.Combine(Path.GetTempPath(), "phone-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(this.Folder);
			File.WriteAllText(Path.Combine(this.Folder, "device.ini"), "platform=Test\nname=Phone\n");
			this.FileSystem = new MobileFileSystem(new MobileDevice(this.Folder));
		}

		/// <summary>The local path of a file on the phone.</summary>
		public string PathOf(string key)
		{
			return Path.Combine(this.Folder, key.Replace('/', Path.DirectorySeparatorChar));
		}

		public void Dispose()
		{
			Directory.Delete(this.Folder, true);
		}
	}

	/// <summary>Bytes to copy in; opening them (Opening) waits for the gate, so a test can watch the copy from its start.</summary>
	internal sealed class Source : ZYJ
	{
		public readonly ManualResetEvent Opening = new ManualResetEvent(false);
		public readonly ManualResetEvent Gate = new ManualResetEvent(true);
		private readonly byte[] bytes;

		public Source(int length)
		{
			this.bytes = new byte[length];
			new Random(length).NextBytes(this.bytes);
		}

		public byte[] Bytes
		{
			get { return this.bytes; }
		}

		public long Length
		{
			get { return this.bytes.Length; }
		}

		public Stream OpenForRead(FileOptions options)
		{
			this.Opening.Set();
			this.Gate.WaitOne();
			return new MemoryStream(this.bytes, false);
		}

		public Stream PB(FileOptions options)
		{
			return this.OpenForRead(options);
		}
	}

	/// <summary>Where bytes copied out land.</summary>
	internal sealed class Target : VYJ
	{
		private readonly MemoryStream stream = new MemoryStream();

		public byte[] Bytes
		{
			get { return this.stream.ToArray(); }
		}

		public Stream OpenForWrite(FileOptions options)
		{
			return this.stream;
		}

		public Stream QB(FileOptions options)
		{
			return this.OpenForWrite(options);
		}
	}

	/// <summary>A song on a phone, on 006_A's media item, listed by its id and path.</summary>
	internal sealed class Song : MobileMediaEntryItem<MediaItemEntry>, DNH, IFileItemInfo
	{
		private readonly MobileFileSystem fileSystem;

		public Song(MobileFileSystem fileSystem, string path)
			: base(path, MediaCategoryType.Music)
		{
			this.fileSystem = fileSystem;
		}

		public override MobileFileSystem FileSystem
		{
			get { return this.fileSystem; }
		}

		object DNH.WC
		{
			get { return this.Id; }
		}
	}
}
