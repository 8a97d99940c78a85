// Stands in for MonoMac.AppKit.NSWorkspace: opening a URL or an application prints it (see
// Screen); an application is found as "<name>.app" in /Applications or ~/Applications.
using System;
using System.IO;
using MonoMac.Foundation;

namespace MonoMac.AppKit
{
	public class NSWorkspace : NSObject
	{
		public static NSWorkspace SharedWorkspace { get; } = new NSWorkspace();

		public bool OpenUrl(NSUrl url)
		{
			Screen.Show("open", url);
			return true;
		}

		/// <summary>False when there is no such application.</summary>
		public bool LaunchApplication(string appName)
		{
			Screen.Show("launch", appName);
			string app = appName + ".app";
			string home = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			return Directory.Exists(Path.Combine("/Applications", app)) || Directory.Exists(Path.Combine(home, "Applications", app));
		}
	}
}
