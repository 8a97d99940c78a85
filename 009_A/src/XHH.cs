using System;
using System.IO;

namespace A
{
	/// <summary>
	/// A phone's file as the source of a copy in (ZYJ), for another phone's WB. The device model
	/// copies a file out only into a target (XIH.EC), so PB copies it out into a file of its own in
	/// the temp folder and opens that; Length is the copy's size. The file is deleted when its stream
	/// is closed, or by Dispose, unless keep is set.
	/// </summary>
	internal class XHH : ZYJ, IDisposable
	{
		private readonly XIH source;
		private readonly bool keep;
		private string copy;

		public XHH(XIH source, bool keep)
		{
			this.source = source;
			this.keep = keep;
		}

		public Stream PB(FileOptions options)
		{
			string path = this.Copy();
			if (!this.keep)
			{
				options |= FileOptions.DeleteOnClose;
			}
			return new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Delete, 4096, options);
		}

		/// <summary>The size of the file, known once it is copied out.</summary>
		public long Length
		{
			get { return new FileInfo(this.Copy()).Length; }
		}

		/// <summary>Copies the file out into the temp folder, once, and gives the copy's path.</summary>
		private string Copy()
		{
			if (this.copy != null && File.Exists(this.copy))
			{
				return this.copy;
			}
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + Path.GetExtension(this.source.NC ?? string.Empty));
			MMK task = this.source.EC(new TYJ(path), null, null);
			if (task == null || !task.FE())
			{
				File.Delete(path);
				throw new IOException(string.Format("{0} could not be copied out of the phone", this.source.JC));
			}
			this.copy = path;
			return path;
		}

		public void Dispose()
		{
			if (!this.keep && this.copy != null && File.Exists(this.copy))
			{
				File.Delete(this.copy);
			}
			this.copy = null;
		}
	}
}
