// Stands in for MonoMac.Foundation.NSBundle: the program's bundle is the folder of its exe. Its
// Info.plist (an XML property list) stands beside the exe or in a Resources folder beside it;
// ResourcePath is that Resources folder when there is one, else the exe's folder.
using System;
using System.IO;

namespace MonoMac.Foundation
{
	public class NSBundle : NSObject
	{
		static NSBundle main;

		NSBundle(string folder)
		{
			string resources = Path.Combine(folder, "Resources");
			ResourcePath = Directory.Exists(resources) ? resources : folder;
			string info = Path.Combine(folder, "Info.plist");
			if (!File.Exists(info))
				info = Path.Combine(resources, "Info.plist");
			InfoDictionary = File.Exists(info) ? (NSDictionary)PropertyList.Read(info) : new NSDictionary();
		}

		public static NSBundle MainBundle {
			get {
				if (main == null)
					main = new NSBundle(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
				return main;
			}
		}

		public string ResourcePath { get; private set; }

		public NSDictionary InfoDictionary { get; private set; }

		public NSObject ObjectForInfoDictionary(string key)
		{
			return InfoDictionary.ObjectForKey(new NSString(key));
		}

		/// <summary>The bundle has no strings table, so the key is its own text.</summary>
		public string LocalizedString(string key, string comment)
		{
			return key;
		}
	}
}
