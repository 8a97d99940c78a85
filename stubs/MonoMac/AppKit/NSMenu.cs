// Stands in for MonoMac.AppKit.NSMenu: a titled list of menu items (NSApplication builds the main
// menu).
using System.Collections.Generic;
using MonoMac.Foundation;

namespace MonoMac.AppKit
{
	public class NSMenu : NSObject
	{
		readonly List<NSMenuItem> items = new List<NSMenuItem>();

		public NSMenu(string aTitle)
		{
			Title = aTitle;
		}

		public string Title { get; set; }

		public int Count {
			get { return items.Count; }
		}

		public NSMenuItem ItemAt(int index)
		{
			return items[index];
		}

		public NSMenuItem[] ItemArray()
		{
			return items.ToArray();
		}

		internal void Add(NSMenuItem item)
		{
			items.Add(item);
		}
	}
}
