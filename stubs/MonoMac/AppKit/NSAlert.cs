// Stands in for MonoMac.AppKit.NSAlert: running the alert prints its text (see Screen) and returns
// its first button: NSAlertFirstButtonReturn (1000) for an alert made with new NSAlert(), or
// NSAlertDefaultReturn (1) for one made with WithMessage, as Cocoa gives.
using MonoMac.Foundation;

namespace MonoMac.AppKit
{
	public class NSAlert : NSObject
	{
		int firstButton = 1000;
		NSWindow window;

		public NSAlert()
		{
		}

		public static NSAlert WithMessage(string message, string defaultButton, string alternateButton, string otherButton, string full)
		{
			return new NSAlert { MessageText = message, InformativeText = full, firstButton = 1 };
		}

		public string MessageText { get; set; }

		public string InformativeText { get; set; }

		public NSWindow Window {
			get {
				if (window == null)
					window = new NSWindow { Title = MessageText ?? string.Empty };
				return window;
			}
		}

		public int RunModal()
		{
			Screen.Show("alert", MessageText, InformativeText);
			return firstButton;
		}

		public int RunSheetModal(NSWindow window)
		{
			return RunModal();
		}
	}
}
