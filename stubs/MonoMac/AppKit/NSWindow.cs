// Stands in for MonoMac.AppKit.NSWindow: a window has a title and is on screen or not; ordering it
// front, closing it or retitling it while on screen prints a line (see Screen). Closing the last
// window on screen asks the app delegate whether to terminate, as Cocoa does.
using System;
using System.Collections.Generic;
using MonoMac.Foundation;

namespace MonoMac.AppKit
{
	public class NSWindow : NSObject
	{
		static readonly List<NSWindow> onScreen = new List<NSWindow>();
		string title = string.Empty;

		public NSWindow()
		{
		}

		public event EventHandler WillClose;

		public string Title {
			get { return title; }
			set {
				title = value;
				if (IsOnScreen)
					Screen.Show("title", title);
			}
		}

		public NSWindow AttachedSheet { get; internal set; }

		/// <summary>The window this one is a sheet on, and what ends the sheet.</summary>
		internal NSWindow SheetParent;
		internal Action<int> SheetEnded;

		internal bool IsOnScreen {
			get {
				lock (onScreen)
					return onScreen.Contains(this);
			}
		}

		internal void OrderFront(string what, params object[] values)
		{
			lock (onScreen) {
				onScreen.Remove(this);
				onScreen.Add(this);
			}
			Screen.Show(what, values);
		}

		public void MakeKeyAndOrderFront(NSObject sender)
		{
			OrderFront("window", title);
		}

		public void Center()
		{
			// There is no screen geometry here: the window has no place to move to.
		}

		public void OrderOut(NSObject sender)
		{
			bool was;
			lock (onScreen)
				was = onScreen.Remove(this);
			if (was)
				Screen.Show("closed", title);
		}

		/// <summary>Sends WillClose (the sender is the notification, its Object this window), then
		/// takes the window off screen.</summary>
		public void Close()
		{
			EventHandler handler = WillClose;
			if (handler != null)
				handler(new NSNotification("NSWindowWillCloseNotification", this), EventArgs.Empty);
			bool was;
			int left;
			lock (onScreen) {
				was = onScreen.Remove(this);
				left = onScreen.Count;
			}
			if (!was)
				return;
			Screen.Show("closed", title);
			NSApplication app = NSApplication.SharedApplication;
			if (left == 0 && app.Delegate != null && app.Delegate.ApplicationShouldTerminateAfterLastWindowClosed(app))
				app.Terminate(app);
		}
	}
}
