using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace A
{
	/// <summary>
	/// A file of this computer as a backup's message attachment reads it (MBC): I(Size) makes a
	/// thumbnail of a picture (null for a file that is no picture, such as a video, which nothing
	/// here decodes), I(PUK, FileOptions) opens it, I(VYJ, ...) copies it out (started), and
	/// I(VYJ, Size, ...) copies out its thumbnail as a PNG (started).
	/// </summary>
	internal class LPH
	{
		private readonly string path;

		public LPH(string path)
		{
			this.path = path;
		}

		public Image I(Size size)
		{
			try
			{
				using (Image image = Image.FromFile(this.path))
				{
					return image.GetThumbnailImage(size.Width, size.Height, null, IntPtr.Zero);
				}
			}
			catch (OutOfMemoryException)
			{
				// What GDI+ throws for a file that is no picture it reads.
				return null;
			}
		}

		public Stream I(PUK mode, FileOptions options)
		{
			switch (mode)
			{
				case PUK.Read:
				case PUK.MediaThumbnail:
					return new FileStream(this.path, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, options);
				case PUK.Write:
					return new FileStream(this.path, FileMode.Create, FileAccess.Write, FileShare.None, 4096, options);
				default:
					return new FileStream(this.path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None, 4096, options);
			}
		}

		public MMK I(VYJ target, BKK callback, object state)
		{
			RLK operation = NYJ.I(new LYJ(this.path), target, callback, state);
			operation.FB();
			return operation;
		}

		public MMK I(VYJ target, Size size, BKK callback, object state)
		{
			RLK operation = new RLK(delegate(RLK task, object unused)
			{
				Image thumbnail = this.I(size);
				if (thumbnail == null)
				{
					return false;
				}
				using (thumbnail)
				using (Stream output = target.QB(FileOptions.None))
				{
					thumbnail.Save(output, ImageFormat.Png);
				}
				return true;
			}, null, callback, state);
			operation.FB();
			return operation;
		}
	}
}
