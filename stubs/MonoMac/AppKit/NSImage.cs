// Stands in for MonoMac.AppKit.NSImage: an image by its file; ImageNamed looks the name up in the
// bundle's resources.
using System;
using System.IO;
using System.Linq;
using MonoMac.Foundation;

namespace MonoMac.AppKit
{
	public class NSImage : NSObject
	{
		static readonly string[] extensions = { "", ".png", ".tiff", ".icns", ".jpg" };
		readonly string fileName;

		public NSImage(string fileName)
		{
			if (fileName == null)
				throw new ArgumentNullException("fileName");
			this.fileName = fileName;
		}

		/// <summary>Null when the resources hold no image of that name.</summary>
		public static NSImage ImageNamed(string name)
		{
			string path = extensions.Select(e => Path.Combine(NSBundle.MainBundle.ResourcePath, name + e)).FirstOrDefault(File.Exists);
			return path == null ? null : new NSImage(path);
		}

		public override string ToString()
		{
			return fileName;
		}
	}
}
