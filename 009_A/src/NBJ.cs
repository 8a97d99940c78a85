using MonoMac.AppKit;
using MonoMac.Foundation;

namespace A
{
	/// <summary>
	/// The registration windows: LaunchWnd, which a program that is not registered shows when it
	/// starts (go on with the trial, order, or enter a licence), and RegWnd, where the user
	/// registers with a name and key, which the registration (Delegate, a CBJ) sends to the licence
	/// server. Order, FAQ and online help open the addresses of the program's Info.plist (OrderURL,
	/// FAQURL, OnlineHelpURL).
	/// </summary>
	public class NBJ : NSObject
	{
		public NBJ()
		{
			RegWnd = new NSWindow { Title = "RegWnd" };
			LaunchWnd = new NSWindow { Title = "LaunchWnd" };
		}

		public CBJ Delegate { get; set; }

		/// <summary>The window the registration windows belong to (the connect window).</summary>
		public NSWindow FirstWindow { get; set; }

		public NSWindow RegWnd { get; private set; }

		public NSWindow LaunchWnd { get; private set; }

		/// <summary>True while the registration is asked for at the start: OB shows LaunchWnd.</summary>
		public bool IsForlaunch { get; set; }

		/// <summary>Opens the registration: LaunchWnd at the start, else RegWnd.</summary>
		public void OB(NSObject sender)
		{
			if (IsForlaunch) {
				LaunchWnd.MakeKeyAndOrderFront(sender);
			} else {
				PB();
				RegWnd.MakeKeyAndOrderFront(sender);
			}
		}

		/// <summary>Empties RegWnd's name and key for a new entry.</summary>
		public void PB()
		{
			Screen.Show("view", "registrationEntry", string.Empty, string.Empty);
		}

		/// <summary>Order: the order page.</summary>
		public void I(NSObject sender)
		{
			Open("OrderURL");
		}

		/// <summary>The online help.</summary>
		public void AB(NSObject sender)
		{
			Open("OnlineHelpURL");
		}

		/// <summary>The FAQ.</summary>
		public void DB(NSObject sender)
		{
			Open("FAQURL");
		}

		private static void Open(string infoKey)
		{
			NSObject address = NSBundle.MainBundle.ObjectForInfoDictionary(infoKey);
			if (address != null)
				NSWorkspace.SharedWorkspace.OpenUrl(new NSUrl(address.ToString()));
		}

		[Action("continueTrial:")]
		public void ContinueTrial(NSObject sender)
		{
			LaunchWnd.Close();
		}

		[Action("orderNow:")]
		public void OrderNow(NSObject sender)
		{
			I(sender);
		}

		[Action("enterLicense:")]
		public void EnterLicense(NSObject sender)
		{
			LaunchWnd.Close();
			PB();
			RegWnd.MakeKeyAndOrderFront(sender);
		}

		/// <summary>
		/// Register in RegWnd: the registration asks the licence server; the refusal is shown and
		/// RegWnd stays open.
		/// </summary>
		[Action("registerWithName:key:")]
		public void Register(string name, string key)
		{
			string refusal = Delegate.Register(name, key);
			NSAlert.WithMessage("RegistrationRefused", null, null, null, refusal).RunModal();
		}

		[Action("closeRegistration:")]
		public void CloseRegistration(NSObject sender)
		{
			RegWnd.Close();
		}
	}
}
