// Stands in for MonoMac.AppKit.NSApplicationDelegate: the launch and last-window callbacks that
// NSApplication calls; a callback the program does not override does what Cocoa does for a
// delegate without the method (nothing, or NO).
using MonoMac.Foundation;

namespace MonoMac.AppKit
{
	public class NSApplicationDelegate : NSObject
	{
		public virtual void WillFinishLaunching(NSNotification notification)
		{
		}

		public virtual void FinishedLaunching(NSObject notification)
		{
		}

		public virtual bool ApplicationShouldTerminateAfterLastWindowClosed(NSApplication sender)
		{
			return false;
		}
	}
}
