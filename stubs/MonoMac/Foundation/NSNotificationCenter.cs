// Stands in for MonoMac.Foundation.NSNotificationCenter: observers by notification name; a post
// calls them at once on the posting thread, as Cocoa's default center does.
using System;
using System.Collections.Generic;
using System.Linq;

namespace MonoMac.Foundation
{
	public class NSNotificationCenter : NSObject
	{
		readonly List<KeyValuePair<string, Action<NSNotification>>> observers = new List<KeyValuePair<string, Action<NSNotification>>>();

		public static NSNotificationCenter DefaultCenter { get; } = new NSNotificationCenter();

		/// <summary>Returns the observer token, as the real one does.</summary>
		public NSObject AddObserver(string aName, Action<NSNotification> notify)
		{
			lock (observers)
				observers.Add(new KeyValuePair<string, Action<NSNotification>>(aName, notify));
			return new NSObject();
		}

		public void PostNotificationName(string aName, NSObject anObject)
		{
			Action<NSNotification>[] calls;
			lock (observers)
				calls = observers.Where(o => o.Key == null || o.Key == aName).Select(o => o.Value).ToArray();
			var notification = new NSNotification(aName, anObject);
			foreach (var call in calls)
				call(notification);
		}
	}
}
