// Stands in for MonoMac.AppKit.NSApplication. Main does what the main nib and NSApplicationMain
// would: it creates the class registered as "AppDelegate", makes it the delegate, loads the main
// menu (the program's MainMenu.plist), sends the launch callbacks, then runs the main loop. The loop
// runs the calls queued for the main thread and reads standard input, where each line
// "selector [argument...]" is a click or an entry: the method exported under that selector is
// called on the app delegate, or else on the newest object that exports it (a window controller
// the program made). End of input, like Terminate, ends the loop. Modal sessions run the loop
// nested until StopModal; sheets end through EndSheet.
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using MonoMac.Foundation;
using MonoMac.ObjCRuntime;

namespace MonoMac.AppKit
{
	public class NSApplication : NSObject
	{
		const int RunStopped = -1000, RunAborted = -1001;
		static NSApplication shared;
		readonly List<Session> sessions = new List<Session>();
		volatile bool terminated;

		sealed class Session
		{
			internal NSWindow Window;
			internal volatile bool Stopped;
			internal int Code;
		}

		NSApplication()
		{
		}

		/// <summary>Makes the calling thread the main thread.</summary>
		public static void Init()
		{
			MainLoop.SetMainThread();
		}

		public static NSApplication SharedApplication {
			get {
				if (shared == null)
					Interlocked.CompareExchange(ref shared, new NSApplication(), null);
				return shared;
			}
		}

		public NSApplicationDelegate Delegate { get; set; }

		public NSMenu MainMenu { get; private set; }

		public NSWindow ModalWindow {
			get {
				lock (sessions)
					return sessions.Count == 0 ? null : sessions[sessions.Count - 1].Window;
			}
		}

		public static void Main(string[] args)
		{
			Init();
			NSApplication app = SharedApplication;
			// A line is read when the loop has nothing left to run and the last line has been
			// taken, so each click comes after the work the one before it queued.
			var wanted = new AutoResetEvent(false);
			bool reading = false;
			MainLoop.Idle = () => {
				if (!reading) {
					reading = true;
					wanted.Set();
				}
			};
			var input = new Thread(() => {
				string line;
				do {
					wanted.WaitOne();
					line = Console.In.ReadLine();
					string click = line;
					MainLoop.BeginInvoke(() => {
						reading = false;
						if (click == null)
							app.Terminate(null);
						else
							Exports.Dispatch(click, app.Delegate);
					});
				} while (line != null);
			});
			input.IsBackground = true;
			input.Start();

			var appDelegate = (NSApplicationDelegate)Activator.CreateInstance(Registered("AppDelegate"), true);
			app.Delegate = appDelegate;
			app.MainMenu = MenuOf(appDelegate, app);
			Action<Action> send = callback => {
				try {
					callback();
				} catch (Exception e) {
					MainLoop.Report(e);
				}
			};
			send(() => appDelegate.WillFinishLaunching(new NSNotification("NSApplicationWillFinishLaunchingNotification", app)));
			send(() => appDelegate.FinishedLaunching(new NSNotification("NSApplicationDidFinishLaunchingNotification", app)));
			MainLoop.Run(() => app.terminated);
			MainLoop.Idle = null;
			MainLoop.End();
			// As Cocoa's terminate: does, the process ends here, whatever its other threads do.
			Environment.Exit(0);
		}

		/// <summary>The class with [Register(name)] among the loaded assemblies.</summary>
		static Type Registered(string name)
		{
			var assemblies = AppDomain.CurrentDomain.GetAssemblies().ToList();
			Assembly entry = Assembly.GetEntryAssembly();
			if (entry != null && !assemblies.Contains(entry))
				assemblies.Add(entry);
			foreach (Assembly assembly in assemblies) {
				Type[] types;
				try {
					types = assembly.GetTypes();
				} catch (ReflectionTypeLoadException e) {
					types = e.Types.Where(t => t != null).ToArray();
				}
				foreach (Type type in types)
					foreach (RegisterAttribute a in type.GetCustomAttributes(typeof(RegisterAttribute), false))
						if (a.Name == name)
							return type;
			}
			throw new InvalidOperationException("no class is registered as " + name);
		}

		/// <summary>
		/// The main menu, as the main nib holds it: the program's MainMenu.plist (beside Info.plist),
		/// an array of items, each a dict with Title, and Action (a selector) and Target ("delegate",
		/// "application", or none: the first responder), or Submenu (an array of items). Without
		/// that file the menu is empty.
		/// </summary>
		static NSMenu MenuOf(NSApplicationDelegate appDelegate, NSApplication app)
		{
			string file = Path.Combine(NSBundle.MainBundle.ResourcePath, "MainMenu.plist");
			if (!File.Exists(file))
				file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MainMenu.plist");
			var main = new NSMenu("MainMenu");
			if (File.Exists(file))
				AddItems(main, (NSArray)PropertyList.Read(file), appDelegate, app);
			return main;
		}

		static void AddItems(NSMenu menu, NSArray items, NSApplicationDelegate appDelegate, NSApplication app)
		{
			foreach (NSDictionary entry in items.Items) {
				NSObject action = entry.ObjectForKey(new NSString("Action"));
				NSObject target = entry.ObjectForKey(new NSString("Target"));
				var item = new NSMenuItem(entry.ObjectForKey(new NSString("Title")).ToString(),
					action == null ? null : new Selector(action.ToString()),
					target == null ? null : target.ToString() == "application" ? (NSObject)app : appDelegate);
				var submenu = entry.ObjectForKey(new NSString("Submenu")) as NSArray;
				if (submenu != null) {
					item.Submenu = new NSMenu(item.Title);
					AddItems(item.Submenu, submenu, appDelegate, app);
				}
				menu.Add(item);
			}
		}

		public int RunModalForWindow(NSWindow theWindow)
		{
			var session = new Session { Window = theWindow, Code = RunAborted };
			lock (sessions)
				sessions.Add(session);
			if (!theWindow.IsOnScreen)
				theWindow.OrderFront("window", theWindow.Title);
			try {
				MainLoop.Run(() => session.Stopped || terminated);
			} finally {
				lock (sessions)
					sessions.Remove(session);
			}
			return session.Code;
		}

		public void StopModal()
		{
			StopModalWithCode(RunStopped);
		}

		/// <summary>Ends the innermost modal session; its RunModalForWindow returns the code.</summary>
		public void StopModalWithCode(int returnCode)
		{
			lock (sessions) {
				Session session = sessions.LastOrDefault(s => !s.Stopped);
				if (session == null)
					return;
				session.Code = returnCode;
				session.Stopped = true;
			}
			MainLoop.Wake();
		}

		public void BeginSheet(NSWindow sheet, NSWindow docWindow)
		{
			Attach(sheet, docWindow, null);
		}

		/// <summary>EndSheet sends didEndSelector to modalDelegate with the sheet, the code and
		/// contextInfo.</summary>
		public void BeginSheet(NSWindow sheet, NSWindow docWindow, NSObject modalDelegate, Selector didEndSelector, IntPtr contextInfo)
		{
			Attach(sheet, docWindow, modalDelegate == null || didEndSelector == null ? (Action<int>)null :
				code => Exports.Send(modalDelegate, didEndSelector.Name, sheet, code, contextInfo));
		}

		public void BeginSheet(NSWindow sheet, NSWindow docWindow, NSAction onComplete)
		{
			Attach(sheet, docWindow, code => onComplete());
		}

		static void Attach(NSWindow sheet, NSWindow docWindow, Action<int> ended)
		{
			sheet.SheetParent = docWindow;
			sheet.SheetEnded = ended;
			docWindow.AttachedSheet = sheet;
			sheet.OrderFront("sheet", sheet.Title, docWindow.Title);
		}

		public void EndSheet(NSWindow sheet)
		{
			EndSheet(sheet, RunStopped);
		}

		/// <summary>Detaches the sheet and calls its end; the sheet stays on screen until it is
		/// ordered out, as in Cocoa.</summary>
		public void EndSheet(NSWindow sheet, int returnCode)
		{
			NSWindow parent = sheet.SheetParent;
			if (parent == null)
				return;
			Action<int> ended = sheet.SheetEnded;
			sheet.SheetParent = null;
			sheet.SheetEnded = null;
			if (parent.AttachedSheet == sheet)
				parent.AttachedSheet = null;
			if (ended != null)
				ended(returnCode);
		}

		/// <summary>Ends every modal session and the main loop.</summary>
		[Export("terminate:")]
		public void Terminate(NSObject sender)
		{
			terminated = true;
			MainLoop.Wake();
		}
	}
}
