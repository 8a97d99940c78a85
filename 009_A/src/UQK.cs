using System;
using System.Linq;
using MonoMac.AppKit;
using MonoMac.Foundation;

namespace A
{
	/// <summary>
	/// The main window controller: the connect window (the source and destination slots, the
	/// categories, the copy button, the Android package pages, the wipe view), the transfer window
	/// with its table, the feedback window and the tip windows. Each window is titled with its
	/// name. What the controller sets on its views is printed as a "view" line (Screen.Show): the
	/// view's name, then its values. What the user does comes in through the actions, which call
	/// the delegate (SQK) as the buttons would; what a view asks the delegate is printed back.
	/// </summary>
	public class UQK : NSObject
	{
		/// <summary>
		/// How many phones a program that is not registered copies to: the device tally (KUI) may
		/// hold this many before QSI refuses a new one.
		/// </summary>
		private const int TrialDeviceLimit = 3;

		private readonly NSWindow aboutWindow = new NSWindow { Title = "About" };
		private readonly NSWindow pathPanel = new NSWindow { Title = "SelectPath" };
		private int tipChoice;
		private string chosenPath;

		public UQK()
		{
			ConnectWindow = new NSWindow { Title = "ConnectWindow" };
			TransferWindow = new NSWindow { Title = "TransferWindow" };
			FeedbackWindow = new NSWindow { Title = "FeedbackWindow" };
			AndroidAuthorizeTipWindow = new NSWindow { Title = "AndroidAuthorizeTipWindow" };
			AndroidRecommendationWindow = new NSWindow { Title = "AndroidRecommendationWindow" };
			iOSRecommendationWindow = new NSWindow { Title = "iOSRecommendationWindow" };
			USBDebugTipWindow = new NSWindow { Title = "USBDebugTipWindow" };
			AndroidReconnectTipWindow = new NSWindow { Title = "AndroidReconnectTipWindow" };
			LGPTPWindow = new NSWindow { Title = "LGPTPWindow" };
			InstallDeamonWindow = new NSWindow { Title = "InstallDeamonWindow" };
		}

		public SQK Delegate { get; set; }

		public TQK CollectDelegate { get; set; }

		public NSWindow ConnectWindow { get; private set; }

		public NSWindow TransferWindow { get; private set; }

		public NSWindow FeedbackWindow { get; private set; }

		public NSWindow AndroidAuthorizeTipWindow { get; private set; }

		public NSWindow AndroidRecommendationWindow { get; private set; }

		public NSWindow iOSRecommendationWindow { get; private set; }

		public NSWindow USBDebugTipWindow { get; private set; }

		public NSWindow AndroidReconnectTipWindow { get; private set; }

		public NSWindow LGPTPWindow { get; private set; }

		public NSWindow InstallDeamonWindow { get; private set; }

		private static void Show(string view, params object[] values)
		{
			Screen.Show("view", new object[] { view }.Concat(values).ToArray());
		}

		/// <summary>
		/// An alert with the old-style answers the callers compare: 1 for the default button, 0 for
		/// the alternate one. Its text is the kind of alert and what the caller adds.
		/// </summary>
		private static NSAlert Alert(string kind, string info)
		{
			return NSAlert.WithMessage(kind, null, null, null, info ?? string.Empty);
		}

		// Alerts

		public NSAlert PB(ERK kind)
		{
			return Alert(kind.ToString(), string.Empty);
		}

		public NSAlert QB(ERK kind, string text)
		{
			return Alert(kind.ToString(), text);
		}

		/// <summary>The categories the destination cannot take, before the "apps and documents"
		/// option is turned on.</summary>
		public NSAlert MB(NSArray categories, string deviceName)
		{
			return Alert("UnsupportedCategories", deviceName + ": " + categories);
		}

		/// <summary>The two phones of a copy, to confirm.</summary>
		public NSAlert RB(string sourceName, string destinationName)
		{
			return Alert("ConfirmDevices", sourceName + " -> " + destinationName);
		}

		// The transfer table

		public void JD(JRK mode)
		{
			Show("tableMode", mode);
		}

		public void Z(int taskId, YQK kind, int group)
		{
			Show("taskRow", taskId, kind, group);
		}

		public void AB(int itemId, string text, int taskId)
		{
			Show("itemRow", itemId, text, taskId);
		}

		public void ED()
		{
			Show("tableReloaded");
		}

		public void TC(int taskId, DRK state)
		{
			Show("taskState", taskId, state);
		}

		public void ZC(int itemId, BRK state)
		{
			Show("itemState", itemId, state);
		}

		public void YC(int itemId, float progress)
		{
			Show("itemProgress", itemId, progress);
		}

		public void SC(int taskId, int percent)
		{
			Show("taskPercent", taskId, percent);
		}

		public void I(int taskId)
		{
			Show("taskStep", taskId);
		}

		public void I(string itemText)
		{
			Show("itemDone", itemText);
		}

		public void WC(int taskId, GRK code)
		{
			Show("taskError", taskId, (int)code);
		}

		public void XC(int taskId, string text)
		{
			Show("taskErrorText", taskId, text);
		}

		public void BD(float progress)
		{
			Show("totalProgress", progress);
		}

		public void AD(CRK state)
		{
			Show("transferState", state);
		}

		public void VB(bool enabled)
		{
			Show("transferButtons", enabled);
		}

		public void RC(YQK column, ARK kind)
		{
			Show("columnKind", column, kind);
		}

		public void QC(YQK column, int width)
		{
			Show("columnWidth", column, width);
		}

		public void PC(YQK column, bool flag)
		{
			Show("columnPC", column, flag);
		}

		public void OC(YQK column, bool flag)
		{
			Show("columnOC", column, flag);
		}

		// The connect view

		public void EB(int count)
		{
			Show("deviceCount", count);
		}

		public void DB(bool hasDevices)
		{
			Show("hasDevices", hasDevices);
		}

		public void LB(bool enabled)
		{
			Show("copyButton", enabled);
		}

		public void CB(bool selected)
		{
			Show("appsAndDocs", selected);
		}

		public void JB(XQK side, ZQK state)
		{
			Show("sideState", side, state);
		}

		public void IB(XQK side, string name)
		{
			Show("sideName", side, name);
		}

		public void GB(XQK side, NSImage image)
		{
			Show("sideImage", side, image);
		}

		public void FB(XQK side, float progress)
		{
			Show("sideProgress", side, progress);
		}

		public void KB(XQK side, long value)
		{
			Show("sideValue", side, value);
		}

		/// <summary>A phone waits to be trusted.</summary>
		public void DD()
		{
			Show("trustPrompt");
		}

		/// <summary>The choice made in the tip window on the connect window (chooseInTip:).</summary>
		public int KD()
		{
			return tipChoice;
		}

		public int FD()
		{
			return TrialDeviceLimit;
		}

		public void UC(string text)
		{
			Show("packageTime", text);
		}

		public void ZB(int value, int maxValue)
		{
			Show("packageProgress", value, maxValue);
		}

		public void CC(MRK message)
		{
			Show("packageMessage", message);
		}

		public void AC(NRK notice)
		{
			Show("packageNotice", notice);
		}

		public void LC(ORK message, NSArray paths)
		{
			Show("packageFiles", message, paths);
		}

		public void TB(bool success)
		{
			Show("packageResult", success);
		}

		public void VC(NSArray apps)
		{
			Show("userApps", apps);
		}

		public void XB(string output, string error)
		{
			Show("packageOutput", output, error);
		}

		public void BB(int run, bool success, string logFile)
		{
			Show("packageRun", run, success, logFile);
		}

		// The wipe view

		public void GD(int stage, LRK state, int progress, int scanType)
		{
			Show("wipeStage", stage, state, progress, scanType);
		}

		public void HC()
		{
			Show("wipe", "start");
		}

		public void JC()
		{
			Show("wipe", "progress");
		}

		public void LD()
		{
			Show("wipe", "done");
		}

		/// <summary>
		/// Asks whether the phone came back after its restart: 1 (the default button) goes on, 0
		/// restarts it again.
		/// </summary>
		public int IC()
		{
			return Alert("WipeRestart", string.Empty).RunModal();
		}

		// The rest

		/// <summary>The about window, with the name and version of the program's Info.plist.</summary>
		public void CD()
		{
			Show("about", NSBundle.MainBundle.ObjectForInfoDictionary("CFBundleName"), NSBundle.MainBundle.ObjectForInfoDictionary("CFBundleShortVersionString"));
			aboutWindow.MakeKeyAndOrderFront(this);
		}

		/// <summary>The files sent with a feedback and the sender's address.</summary>
		public void EC(NSMutableArray files, string email)
		{
			Show("feedbackFiles", files);
			Show("feedbackEmail", email);
		}

		/// <summary>A thread of the controller's own for work off the main thread.</summary>
		public NSThread NC()
		{
			return new NSThread();
		}

		// What the user does

		/// <summary>
		/// A folder the user chooses in the path panel (choosePath: PATH), or null when the panel is
		/// closed without one (choosePath: alone); the transfer asks for it when a phone's step
		/// needs a place on this computer (Notify.cs, WTI.OnExceptionHandle).
		/// </summary>
		public string SelectPath()
		{
			chosenPath = null;
			NSApplication.SharedApplication.RunModalForWindow(pathPanel);
			pathPanel.OrderOut(this);
			return chosenPath;
		}

		[Action("choosePath:")]
		public void ChoosePath(string path)
		{
			chosenPath = string.IsNullOrEmpty(path) ? null : path;
			NSApplication.SharedApplication.StopModal();
		}


		/// <summary>"key=value" pairs, split at blanks.</summary>
		private static NSDictionary Dictionary(string pairs)
		{
			var entries = (pairs ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split(new[] { '=' }, 2)).ToArray();
			return NSDictionary.FromObjectsAndKeys(entries.Select(e => (object)(e.Length > 1 ? e[1] : string.Empty)).ToArray(), entries.Select(e => (object)e[0]).ToArray());
		}

		[Action("includeAppsAndDocs:")]
		public void IncludeAppsAndDocs(bool selected)
		{
			Delegate.I(selected);
		}

		[Action("cancelTransfer:")]
		public void CancelTransfer(NSObject sender)
		{
			Delegate.Z();
		}

		[Action("deviceCountChanged:")]
		public void DeviceCountChanged(NSObject sender)
		{
			Delegate.AB();
		}

		[Action("openNoDeviceHelp:")]
		public void OpenNoDeviceHelp(NSObject sender)
		{
			Delegate.BB();
		}

		[Action("startTransfer:")]
		public void StartTransfer(NSObject sender)
		{
			Delegate.CB();
		}

		[Action("flipDevices:")]
		public void FlipDevices(NSObject sender)
		{
			Delegate.DB();
		}

		[Action("selectCategory:checked:")]
		public void SelectCategory(YQK category, bool selected)
		{
			Delegate.EB(category, selected);
		}

		[Action("connectPanel:")]
		public void ConnectPanel(XQK side)
		{
			Delegate.FB(side);
		}

		[Action("cancelPanel:")]
		public void CancelPanel(XQK side)
		{
			Delegate.GB(side);
		}

		[Action("reloadPanel:")]
		public void ReloadPanel(NSObject sender)
		{
			Delegate.ZB();
		}

		[Export("platformOfSide:")]
		public void PlatformOfSide(XQK side)
		{
			Show("platform", side, Delegate.HB(side));
		}

		[Action("register:")]
		public void Register(NSObject sender)
		{
			Delegate.IB();
		}

		[Action("showRegistration:")]
		public void ShowRegistration(NSObject sender)
		{
			Delegate.JB();
		}

		[Action("switchMode:platform:")]
		public void SwitchMode(JRK mode, KRK platform)
		{
			Delegate.KB(mode, platform);
		}

		[Action("leaveMode:")]
		public void LeaveMode(NSObject sender)
		{
			Delegate.LB();
		}

		[Action("choosePackagePlatform:")]
		public void ChoosePackagePlatform(KRK platform)
		{
			Delegate.MB(platform);
		}

		/// <summary>Shows the phones the user can pick, each as its Text and Value.</summary>
		[Action("pickDevice:")]
		public void PickDevice(NSObject sender)
		{
			Show("devices", Delegate.NB());
		}

		[Action("chooseDevice:side:")]
		public void ChooseDevice(string value, XQK side)
		{
			Delegate.OB(NSDictionary.FromObjectsAndKeys(new object[] { value }, new object[] { "Value" }), side);
		}

		[Action("registrationState:")]
		public void RegistrationState(NSObject sender)
		{
			Show("registered", Delegate.WB());
		}

		[Action("checkDeviceLimit:")]
		public void CheckDeviceLimit(NSObject sender)
		{
			Show("deviceLimitReached", Delegate.XB());
		}

		[Action("backupPassword:")]
		public void BackupPassword(NSString password)
		{
			Delegate.YB(password);
		}

		[Action("reconnectDevices:")]
		public void ReconnectDevices(NSObject sender)
		{
			Delegate.EC();
		}

		[Action("showContents:")]
		public void ShowContents(NSObject sender)
		{
			Delegate.FC();
		}

		[Action("chooseInTip:")]
		public void ChooseInTip(int choice)
		{
			tipChoice = choice;
			NSWindow tip = ConnectWindow.AttachedSheet;
			if (tip != null)
				tip.Close();
		}

		// The wipe view

		[Action("openWipe:")]
		public void OpenWipe(int scanType)
		{
			Delegate.TB(scanType);
		}

		[Action("startWipe:")]
		public void StartWipe(NSObject sender)
		{
			Delegate.UB();
		}

		[Action("cancelWipe:")]
		public void CancelWipe(NSObject sender)
		{
			Delegate.VB();
		}

		// The Android package pages; dictionaries are typed as key=value pairs, lists as words.

		[Action("loadAppData:")]
		public void LoadAppData(string pairs)
		{
			Delegate.PB(Dictionary(pairs));
		}

		[Action("packagePassword:")]
		public void PackagePassword(NSString password)
		{
			Delegate.QB(password);
		}

		[Action("packageOptions:")]
		public void PackageOptions(string pairs)
		{
			Delegate.RB(Dictionary(pairs));
		}

		[Action("addPackageFiles:")]
		public void AddPackageFiles(string paths)
		{
			var list = new NSMutableArray();
			foreach (string path in (paths ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
				list.Add(new NSString(path));
			Delegate.SB(list);
		}

		[Action("installPackage:name:icon:")]
		public void InstallPackage(string path, string name, string iconUrl)
		{
			Delegate.AC(path, name, iconUrl);
		}

		[Action("packageFile:md5:")]
		public void PackageFile(NSString path, NSString md5)
		{
			Delegate.GC(path, md5);
		}

		[Action("packageRegisterInfo:")]
		public void PackageRegisterInfo(string pairs)
		{
			Delegate.IC(Dictionary(pairs));
		}

		[Action("packageUpdateInfo:")]
		public void PackageUpdateInfo(string pairs)
		{
			Delegate.JC(Dictionary(pairs));
		}

		[Action("packageUpgradeOSInfo:")]
		public void PackageUpgradeOSInfo(string pairs)
		{
			Delegate.LC(Dictionary(pairs));
		}

		[Action("packageAppUpdateInfo:")]
		public void PackageAppUpdateInfo(string pairs)
		{
			Delegate.MC(Dictionary(pairs));
		}

		[Action("packageForceUpdateInfo:")]
		public void PackageForceUpdateInfo(string pairs)
		{
			Delegate.NC(Dictionary(pairs));
		}

		[Action("packageApps:")]
		public void PackageApps(NSObject sender)
		{
			Show("packageApps", Delegate.OC());
		}

		[Action("packageState:")]
		public void PackageState(NSObject sender)
		{
			Show("packageState", Delegate.PC());
		}

		[Action("packageText:")]
		public void PackageText(NSObject sender)
		{
			Show("packageText", Delegate.RC());
		}

		// Buttons of the package pages whose part is not told by the code: named after the
		// delegate's member they send.

		[Action("sendCC:")]
		public void SendCC(NSObject sender)
		{
			Delegate.CC();
		}

		[Action("sendHC:")]
		public void SendHC(NSObject sender)
		{
			Delegate.HC();
		}

		[Action("sendQC:")]
		public void SendQC(NSObject sender)
		{
			Delegate.QC();
		}
	}
}
