// Stands in for MonoMac.Foundation.NSUserDefaults: the user's defaults, kept in an XML property
// list in the user's config folder (PhoneTransfer/defaults.plist under ApplicationData, that is
// ~/.config on Linux), or in the file the environment variable PHONETRANSFER_DEFAULTS names.
// Each change is written at once.
using System;
using System.IO;

namespace MonoMac.Foundation
{
	public class NSUserDefaults : NSObject
	{
		static readonly object sync = new object();
		static NSUserDefaults standard;
		readonly string path;
		readonly NSDictionary values;

		NSUserDefaults(string path)
		{
			this.path = path;
			values = File.Exists(path) ? (NSDictionary)PropertyList.Read(path) : new NSDictionary();
		}

		public static NSUserDefaults StandardUserDefaults {
			get {
				lock (sync) {
					if (standard == null) {
						string file = Environment.GetEnvironmentVariable("PHONETRANSFER_DEFAULTS");
						if (string.IsNullOrEmpty(file))
							file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PhoneTransfer", "defaults.plist");
						standard = new NSUserDefaults(file);
					}
					return standard;
				}
			}
		}

		/// <summary>Drops the shared object; the next StandardUserDefaults reads the file again.</summary>
		public static void ResetStandardUserDefaults()
		{
			lock (sync)
				standard = null;
		}

		/// <summary>A string, or a number as text; null for anything else.</summary>
		public string StringForKey(string defaultName)
		{
			lock (values) {
				NSObject value = values.ObjectForKey(new NSString(defaultName));
				return value is NSString || value is NSNumber ? value.ToString() : null;
			}
		}

		public NSData DataForKey(string defaultName)
		{
			lock (values)
				return values.ObjectForKey(new NSString(defaultName)) as NSData;
		}

		public void SetString(string value, string defaultName)
		{
			if (value == null) {
				RemoveObject(defaultName);
				return;
			}
			lock (values) {
				values.Entries[new NSString(defaultName)] = new NSString(value);
				Save();
			}
		}

		public void RemoveObject(string defaultName)
		{
			lock (values) {
				if (values.Entries.Remove(new NSString(defaultName)))
					Save();
			}
		}

		void Save()
		{
			string folder = Path.GetDirectoryName(path);
			if (folder.Length > 0)
				Directory.CreateDirectory(folder);
			PropertyList.Write(path, values);
		}
	}
}
