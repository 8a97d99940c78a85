// Stands in for MonoMac.AppKit.NSMenuItem: a title, the action it sends and its target, or a
// submenu.
using MonoMac.Foundation;
using MonoMac.ObjCRuntime;

namespace MonoMac.AppKit
{
	public class NSMenuItem : NSObject
	{
		internal NSMenuItem(string title, Selector action, NSObject target)
		{
			Title = title;
			Action = action;
			Target = target;
		}

		public string Title { get; set; }

		public bool Hidden { get; set; }

		public Selector Action { get; set; }

		public NSObject Target { get; set; }

		public NSMenu Submenu { get; set; }

		public bool HasSubmenu {
			get { return Submenu != null; }
		}
	}
}
