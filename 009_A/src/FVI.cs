namespace A
{
	using System;
	using System.Diagnostics;
	using System.IO;
	using System.Text;
	using System.Security.Cryptography;
	using System.Globalization;

	using MonoMac.Foundation;
	using MonoMac.AppKit;
	using MonoMac.ObjCRuntime;

	[Register("AppDelegate")]
	public partial class FVI: NSApplicationDelegate
	{
		private CBJ registration;
		private NBJ registerController;
		private ASK updater;
		private EKE dataCollector;
		private UQK uiController;
		private CVI connectDelegate;
		private DVI collectDelegate;
		public static VUI jt;
		private QSI backupManager;
		private bool isBackupOrdered = false;

		public FVI ()
		{
		}

		public override void WillFinishLaunching (NSNotification notification)
		{
			WQK.I ();
		}

		/// <summary>
		/// Order matters here. LoadConfiguration sets VUI.I, which CollectUsageData reads. FB
		/// creates connectDelegate and uiController before CreateRegistration assigns
		/// connectDelegate.TC. CreateDataCollect reads registration, so it must follow
		/// CreateRegistration.
		/// </summary>
		public override void FinishedLaunching (NSObject notification)
		{
			RUI.I (new AVI ());

			YUI.I (new BVI ());
			var appDataPath = LRC.Z;
			DeleteTempDir(Path.Combine(appDataPath, KVI.I (18883)));
			DeleteTempDir(Path.Combine(appDataPath, KVI.I (18910)));

			// Returns true when there is nothing to uninstall or the uninstaller exits with 0.
			// Only a failed or throwing run falls back to deleting the folder directly.
			if (!DeleteOldBlackBerryDll(appDataPath))
				DeleteTempDir(Path.Combine(appDataPath, KVI.I (18937)));

			// As above, the folder is removed only when the installer run returns false.
			if (!DeleteInstallersIfLocked(Path.Combine(Path.GetTempPath(), KVI.I (18966)), KVI.I (19013)))
				DeleteTempDir(Path.Combine(Path.GetTempPath(), KVI.I (19038)));

			LoadConfiguration ();
			isBackupOrdered = false;

			// create menu
			CreateMenu ();

			VQK.I ();
			CheckSavedDefaults ();

			OB ();

			FB ();

			CreateRegistration ();

			CreateUpdater ();

			CreateDataCollect ();

			uiController.ConnectWindow.Center ();
			uiController.ConnectWindow.MakeKeyAndOrderFront (this);
			registerController.FirstWindow = uiController.ConnectWindow;

			ZUI.I ();
			this.pu();
			if (!I ()) {

				Z (IRK.Startup);
				this.I (IRK.Startup);

				// Closing either window refreshes the title, clears IsForlaunch and orders the
				// backup if that has not happened yet.
				registerController.RegWnd.WillClose += I;
				registerController.LaunchWnd.WillClose += I;

				// True only while the launch-time registration prompt is up. The close handler
				// clears it.
				registerController.IsForlaunch = true;

				registerController.OB (this);
			} else {

				SetConnectWindowState (GKE.Startup);
			}

			// OrderToBackup sets isBackupOrdered, so this call and the registration-window close
			// handlers together call backupManager.PB at most once.
			if (!isBackupOrdered) {
				OrderToBackup ();
			}

			// Reset so that order and register menu clicks count as MenuItem until this is set
			// again.
			IsCopyBtnClicked = false;
		}

		public bool I ()
		{
			return registration != null && registration.AB ();
		}

		public string pt ()
		{
			if (registration != null)
				return registration.EB ();

			return null;
		}

		public void I (object sender, EventArgs e)
		{
			if (!isBackupOrdered) {
				OrderToBackup ();
			}

			pu ();

			registerController.IsForlaunch = false;
		}

		/// <summary>
		/// Observer handler for the notification registered in CreateRegistration.
		/// </summary>
		public void I (NSNotification notification)
		{
			pu ();

			if (this.I ()) {
				SetConnectWindowState (GKE.Changed);
			}
		}

		public bool IsCopyBtnClicked { get; set; }

		private void SetConnectWindowState (GKE state)
		{
			// The state is boxed in an NSNumber because a selector call passes only an NSObject.
			// The false argument means the call returns without waiting for the target.
			this.PerformSelector (new Selector (KVI.I (19111)), uiController.NC (), new NSNumber ((int)state), false);
		}

		[Export ("_VerifyInItOwnThread:")]
		private void VerifyInItOwnThread (NSNumber number)
		{
			// Unboxes the int that SetConnectWindowState packed into the NSNumber.
			GKE state = (GKE)number.IntValue;

			String ah =  NSBundle.MainBundle.ObjectForInfoDictionary (KVI.I (19154)).ToString ();
			String ai =  NSBundle.MainBundle.ObjectForInfoDictionary (KVI.I (19161)).ToString ();
			string key = UWI.I;
			if (registration != null) {
				// && binds tighter than ||, so the registration key is used when AB() is true, or
				// when both EB() and GB() are non-null.
				if (registration.AB () || registration.EB () != null && registration.GB () != null) {
					key = registration.EB();
				}
			}
			// Reached only while key is still null. The saved key is discarded in favour of UWI.I
			// when the saved data entry is missing or empty.
			if (key == null) {
				key = NSUserDefaults.StandardUserDefaults.StringForKey (KVI.I (19192));
				NSData data = NSUserDefaults.StandardUserDefaults.DataForKey (KVI.I (19209));
				if ( data == null || data.Length == 0)
					key = UWI.I ;
			}
			if (key == null) {
				key = string.Empty;/* Mono don't support passing NULL to NString. */
			}
			bool isValid = dataCollector.DB (ah , ai , key , KVI.I (19224) , state);
		}

		public void I (FKE licenseType, string info)
		{
			if (licenseType == FKE.Free) {
				if (this.I ()) {
					dataCollector.CB (registration.EB ());
				}
			}
			else if (licenseType == FKE.Particular) {
				WQK.I (info, false);
			}
			else if (licenseType == FKE.Location) {
				// Location licences drop both saved defaults entries and rebuild the registration.
				// The data collector then gets an empty key.
				NSUserDefaults.StandardUserDefaults.RemoveObject (KVI.I (19192));
				NSUserDefaults.StandardUserDefaults.RemoveObject (KVI.I (19209));
				NSUserDefaults.ResetStandardUserDefaults ();

				// Keeps the existing registerController and connectDelegate and points them at the
				// new CBJ, so windows already created stay valid.
				RecreateRegistration ();

				dataCollector.CB (string.Empty);

				WQK.I (info, true);
			}
			// Runs for every licence type so the window title matches the new registration state.
			pu ();
		}

		public void pu ()
		{
			// Does nothing until FB has created uiController.
			if (uiController != null) {
				if (!I ()) {

					uiController.ConnectWindow.Title = string.Format (KVI.I (6960),
						NSBundle.MainBundle.ObjectForInfoDictionary (KVI.I (19235)),
						NSBundle.MainBundle.LocalizedString (KVI.I (19274), string.Empty)
					);
				} else {
					uiController.ConnectWindow.Title =
						ZXI.I (LAJ.I (NSBundle.MainBundle.ObjectForInfoDictionary (KVI.I (19235))));
				}
			}
		}

		/// <summary>
		/// Idempotent while isBackupOrdered stays true.
		/// </summary>
		private void OrderToBackup ()
		{
			if (!isBackupOrdered) {
				backupManager.PB (uiController);
			}

			isBackupOrdered = true;
		}

		[Export ("RegistWndDidEndSheet:returnCode:contextInfo:")]
		public void I (NSWindow sheet, int returnCode, nint contextInfo)
		{
			// Ends the modal session whatever returnCode the sheet reports.
			NSApplication.SharedApplication.StopModal ();
		}

		public void AB ()
		{
			RegisterController.PB ();
			backupManager.PB (RegisterController.RegWnd);
		}

		private void CreateRegistration ()
		{
			registration = new CBJ ();

			var mappkey = NSBundle.MainBundle.ObjectForInfoDictionary (KVI.I (19300));
			registration.DB (mappkey.ToString (), string.Empty);

			registerController = new NBJ ();
			registerController.Delegate = registration;
			connectDelegate.TC = registration;

			var observer = NSNotificationCenter.DefaultCenter.AddObserver (KVI.I (19313), new Action<NSNotification> (I));
		}

		private void RecreateRegistration ()
		{
			registration = new CBJ ();

			var mappkey = NSBundle.MainBundle.ObjectForInfoDictionary (KVI.I (19300));
			bool result = registration.DB (mappkey.ToString (), string.Empty);

			registerController.Delegate = registration;
			connectDelegate.TC = registration;
		}

		private void CreateUpdater ()
		{
			updater = new ASK ();
			updater.Delegate = this;

			var suElement = NSBundle.MainBundle.ObjectForInfoDictionary (KVI.I (19380));

			// Any value other than KVI.I(3816) turns automatic checks off. CreateMenu uses the
			// same test to show or hide the check-update item.
			if (string.Compare (suElement.ToString (), KVI.I (3816)) == 0) {
				updater.AutomaticallyChecksForUpdates = true;
			} else {
				updater.AutomaticallyChecksForUpdates = false;
			}
			// 1 × 24 × 60 × 60 = 86400 seconds, one day.
			updater.UpdateCheckInterval = 1 * 24 * 60 * 60;
		}

		[Export ("updater:willInstallUpdate:")]
		private void UpdaterWillInstallUpdate (ASK sender, NSObject update)
		{
			bool result = WQK.I ();
		}

		[Export ("updaterWillRelaunchApplication:")]
		private void UpdaterWillRelaunchApplication (ASK sender)
		{
			bool result = WQK.I ();
		}

		private void CreateDataCollect ()
		{
			dataCollector = new EKE ();

			string strPID = ZXI.I (LAJ.I (NSBundle.MainBundle.InfoDictionary.ObjectForKey ((NSString)UAJ.I (KVI.I (19154)))));
			if (strPID == null) {
				strPID = KVI.I (19407);
			}
			dataCollector.DataCollectPID = strPID;

			// The collector is handed to GUI before CollectUsageData makes GUI.Z calls.
			GUI.I (dataCollector);

			dataCollector.RegCheckDelegate = new EVI ();

			dataCollector.EB ();

			// Unregistered users are reported with an empty key, never null.
			if (registration != null && registration.AB ()) {
				dataCollector.CB (registration.EB ());
			} else {
				dataCollector.CB (string.Empty);
			}

			CollectUsageData ();
		}

		public void FB ()
		{
			uiController = new UQK ();
			backupManager = new QSI ();

			connectDelegate = new CVI (backupManager);
			collectDelegate = new DVI ();

			uiController.Delegate = connectDelegate;
			uiController.CollectDelegate = collectDelegate;
		}

		public NBJ RegisterController
		{
			get { return registerController; }
		}

		public void I (IRK source)
		{
			collectDelegate.CB = source;
		}

		public void Z (IRK source)
		{
			collectDelegate.BB = source;
		}

		/// <summary>
		/// Recursive, best-effort delete. Any exception is swallowed and startup continues.
		/// </summary>
		private static void DeleteTempDir (string path)
		{
			try {
				if (Directory.Exists (path)) {
					Directory.Delete (path, true);
				}
			} catch (Exception) {
			}
		}

		/// <summary>
		/// Returns true when the installer folder is missing or has no subfolders. Otherwise it
		/// runs the external process, blocks until it exits, and returns true only for exit code 0.
		/// </summary>
		private bool DeleteInstallersIfLocked (string folder, string productCode)
		{
			var installer = Path.Combine (folder, productCode);
			if (!Directory.Exists (installer)) {
				// not cleanup.
				return true;
			}

			if (Directory.GetDirectories (installer).Length == 0) {
				// no file to uninstall.
				return true;
			}

			string Msiexec = KVI.I (19416);
			string tmpDir = Path.Combine (folder, KVI.I (19427));
			if (!Directory.Exists (tmpDir)) {
				Directory.CreateDirectory (tmpDir);
			}

			string arguments = string.Format (KVI.I (19438), (productCode));

			try {
				System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo (Msiexec, arguments);
				psi.CreateNoWindow = true;
				psi.WindowStyle = ProcessWindowStyle.Hidden;
				psi.WorkingDirectory = folder;
				psi.UseShellExecute = true;

				System.Diagnostics.Process process = System.Diagnostics.Process.Start (psi);

				process.WaitForExit ();

				int exitCode = process.ExitCode;

				OUK.I (KVI.I (19495) + exitCode.ToString (), NUK.Installer);

				return 0 == exitCode;
			} catch (Exception ex) {
				if (Directory.Exists (tmpDir))
					Directory.Delete (tmpDir);

				OUK.I (KVI.I (19530) + ex.Message, NUK.Installer);

				return false;
			} finally {
				if (Directory.Exists (tmpDir))
					Directory.Delete (tmpDir);
			}
		}

		private bool DeleteOldBlackBerryDll (string folder)
		{
			var installer = Path.Combine (folder, KVI.I (18937));
			if (!Directory.Exists (installer)) {
				// not cleanup.
				return true;
			}

			if (Directory.GetDirectories (installer).Length == 0) {
				// no file to uninstall.
				return true;
			}

			string Msiexec = KVI.I (19416);
			string tmpDir = Path.Combine (folder, KVI.I (19427));
			if (!Directory.Exists (tmpDir)) {
				Directory.CreateDirectory (tmpDir);
			}

			string arguments = string.Format (KVI.I (19561), EWI.I (0));

			try {
				System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo (Msiexec, arguments);
				psi.CreateNoWindow = true;
				psi.WindowStyle = ProcessWindowStyle.Hidden;
				psi.WorkingDirectory = folder;
				psi.UseShellExecute = true;

				System.Diagnostics.Process process = System.Diagnostics.Process.Start (psi);

				process.WaitForExit ();

				int exitCode = process.ExitCode;

				OUK.I (KVI.I (19495) + exitCode.ToString (), NUK.Installer);

				return 0 == exitCode;
			} catch (Exception ex) {
				OUK.I (KVI.I (19530) + ex.Message, NUK.Installer);
				return false;
			}
		}

		private void CollectUsageData ()
		{
			GUI.Z (KVI.I (19640), DateTime.Now.ToString (KVI.I (19655)));

			GUI.Z (KVI.I (19672), DateTime.Today.DayOfWeek.ToString ());

			GUI.Z (KVI.I (19687), DateTime.Now.ToString (KVI.I (19702)));

			DateTime firstDate = VUI.I.Z.Z;
			DateTime lastDate = VUI.I.Z.StartTime;
			// Whole days between the two stored dates. For example, 3 March to 13 March gives 10.
			GUI.Z (KVI.I (19707), ((lastDate - firstDate).Days).ToString ());

			GUI.Z (KVI.I (19730), firstDate.ToString (KVI.I (19655), CultureInfo.InvariantCulture));

			GUI.Z (KVI.I (19753), string.Format (KVI.I (19776), DateTime.Today.ToString (KVI.I (19791)), GetWeekOfYear (DateTime.Today)));

			// Recorded only while BB is false.
			if (!VUI.I.Z.BB) {
				GUI.Z (KVI.I (19800), string.Format (KVI.I (19776), DateTime.Today.ToString (KVI.I (19791)), GetWeekOfYear (DateTime.Today)));
			}

			int count = VUI.I.Z.AB;
			count++;
			VUI.I.Z.AB = count;
			// Bucket boundaries: 2, 3–5, 6–10, 11–20, 21–30, 31 and above. A count of 1 records no
			// bucket.
			if (count == 2) {
				GUI.BB (KVI.I (19829), KVI.I (19864));
			} else if (count > 2 && count < 6) {
				GUI.BB (KVI.I (19829), KVI.I (19881));
			} else if (count > 5 && count < 11) {
				GUI.BB (KVI.I (19829), KVI.I (19902));
			} else if (count > 10 && count < 21) {
				GUI.BB (KVI.I (19829), KVI.I (19925));
			} else if (count > 20 && count < 31) {
				GUI.BB (KVI.I (19829), KVI.I (19950));
			} else if (count > 30) {
				GUI.BB (KVI.I (19829), KVI.I (19975));
			}
			GUI.Z (KVI.I (18578), count.ToString ());

			VUI.I.Z.Z = VUI.I.Z.StartTime;
		}

		private int GetWeekOfYear (DateTime date)
		{
			var year = QVI.I (date.Year.ToString (), KVI.I (20006));
			// Convert.ToDateTime parses with the current culture, so the string built above must
			// be in a form that culture accepts.
			DateTime dt = System.Convert.ToDateTime (year);
			int iWeek = (int)dt.DayOfWeek;
			// Integer division truncates toward zero. If the date built from the year falls on a
			// Monday (1), 1 January gives (1+1-2)/7+1 = 1 and 8 January gives (8+1-2)/7+1 = 2. If
			// it falls on a Sunday (0), 1 January gives -1/7 = 0, so the week is still 1.
			int weeks = (date.DayOfYear + iWeek - 2) / 7 + 1;
			return weeks;
		}

		public void HB ()
		{
			uiController.TransferWindow.MakeKeyAndOrderFront (this);

			KB ();
		}

		public void IB ()
		{
			uiController.IB (XQK.Primary, KVI.I (20019));
			uiController.IB (XQK.Secondary, KVI.I (20042));

			uiController.GB (XQK.Primary, NSImage.ImageNamed (KVI.I (20065)));
			uiController.JB (XQK.Primary, ZQK.Normal);
			uiController.JB (XQK.Secondary, ZQK.Highlighted);

			uiController.FB (XQK.Secondary, 0.3f);

			uiController.JB (XQK.Primary, ZQK.Pressed);
			uiController.JB (XQK.Secondary, ZQK.Disabled);

			uiController.EB (3);
		}

		public void JB ()
		{
			uiController.RC (YQK.Category, ARK.Text);
			uiController.RC (YQK.Item, ARK.Image);
			uiController.RC (YQK.Size, ARK.ImageText);
			uiController.RC (YQK.Status, ARK.Custom);
			uiController.RC (YQK.CheckBox, ARK.CheckBox);

			uiController.QC (YQK.CheckBox, 31);

			uiController.RC (YQK.Progress, ARK.Custom);
			uiController.RC (YQK.Button, ARK.Custom);

			uiController.QC (YQK.Progress, 25);
			uiController.QC (YQK.Button, 15);

			uiController.PC (YQK.Progress, false);
			uiController.PC (YQK.Button, true);

			uiController.OC (YQK.Button, true);
		}

		public void KB ()
		{
			uiController.JD (JRK.Default);

			uiController.Z (1, YQK.Category, 1);
			uiController.AB (1000, KVI.I (20080), 1);
			uiController.AB (1001, KVI.I (20087), 1);
			uiController.AB (1002, KVI.I (20094), 1);
			uiController.AB (1003, KVI.I (20101), 1);
			uiController.AB (1004, KVI.I (20108), 1);
			uiController.AB (1005, KVI.I (20115), 1);

			uiController.Z (16, YQK.CheckBox, 2);
			uiController.AB (2000, KVI.I (20122), 16);
			uiController.AB (2001, KVI.I (20133), 16);

			uiController.Z (2, YQK.Item, 2);
			uiController.AB (3000, KVI.I (20144), 2);
			uiController.AB (3001, KVI.I (20149), 2);
			uiController.AB (3002, KVI.I (20160), 2);
			uiController.AB (3003, KVI.I (20171), 2);
			uiController.AB (3004, KVI.I (20182), 2);
			uiController.AB (3005, KVI.I (20193), 2);
			uiController.AB (3006, KVI.I (20204), 2);
			uiController.AB (3007, KVI.I (20215), 2);
			uiController.AB (3008, KVI.I (20226), 2);

			uiController.ED ();

			uiController.TransferWindow.MakeKeyAndOrderFront (this);

			uiController.BD (0.5f);

			uiController.ZC (1000, BRK.Backup);
			uiController.ZC (2000, BRK.Copy);
			uiController.ZC (2001, BRK.Sync);
			uiController.ZC (3000, BRK.Export);

			uiController.YC (2000, 0.32f);

			uiController.ZC (2000, BRK.Sync);
			uiController.TC (16, DRK.Selected);
		}

		private void SetFeedbackInfo ()
		{
			dataCollector.Z (KVI.I (20237), KVI.I (20258));
			dataCollector.I (KVI.I (20273), KVI.I (20294));
			dataCollector.AB (KVI.I (20309), KVI.I (20346));
		}

		private void CheckDeviceManager ()
		{
			bool result = VQK.IsRunning ();
			Console.WriteLine (string.Format (KVI.I (20381), result));
			if (result) {
				VQK.I ();
				result = VQK.IsRunning ();
				Console.WriteLine (string.Format (KVI.I (20430), result));
				VQK.Z ();
				result = VQK.IsRunning ();
				Console.WriteLine (string.Format (KVI.I (20509), result));
			} else {
				VQK.Z ();
				result = VQK.IsRunning ();
				Console.WriteLine (string.Format (KVI.I (20509), result));
				VQK.I ();
				result = VQK.IsRunning ();
				Console.WriteLine (string.Format (KVI.I (20430), result));
			}
		}

		/// <summary>
		/// Returning true quits the application once its last window closes. ZUI.Z runs first.
		/// </summary>
		public override bool ApplicationShouldTerminateAfterLastWindowClosed (NSApplication sender)
		{
			ZUI.Z ();
			return true;
		}

		/// <summary>
		/// An empty path is skipped. Only files strictly larger than maxSize are deleted, and
		/// errors are ignored.
		/// </summary>
		private static void DeleteFileIfLarger (string path, long maxSize)
		{
			if (path.Length > 0) {
				if (File.Exists (path)) {
					try {
						FileInfo fi = new FileInfo (path);
						long size = fi.Length;
						if (size > maxSize) {
							File.Delete (path);
						}
					} catch {
					}//ignore this Exception
				}
			}
		}

		/// <summary>
		/// If BaseDirectory ends with a separator, the first GetDirectoryName call only strips that
		/// separator, so "/X.app/Contents/MonoBundle/" ends as "/X.app" after three passes.
		/// </summary>
		public static string pv ()
		{
			string prefixPath = AppDomain.CurrentDomain.BaseDirectory;
			for (int i = 0; i < 3; i++) {
				prefixPath = Path.GetDirectoryName (prefixPath);
			}
			string Directory = Path.Combine (prefixPath, KVI.I (20586));
			return Directory;
		}

		public static string pw ()
		{
			string name = Path.GetFileNameWithoutExtension (LRC.Z);
			string Directory = Path.Combine (LRC.Z, QVI.I (name, KVI.I (20621)));
			return Directory;
		}

		public static string py ()
		{
			string name = Path.GetFileNameWithoutExtension (LRC.Z);
			string Directory = Path.Combine (LRC.Z, QVI.I (name, KVI.I (20630)));
			return Directory;
		}

		public void NB ()
		{
			backupManager.EC ();
		}

		/// <summary>
		/// Returns one formatted piece per hash byte (16 for MD5), or an empty string if the file
		/// cannot be opened or read.
		/// </summary>
		private string ComputeFileMd5 (String path)
		{
			try {
				FileStream fs = new FileStream (path, FileMode.Open);
				MD5 md5 = new MD5CryptoServiceProvider ();
				byte[] retVal = md5.ComputeHash (fs);
				fs.Close ();
				StringBuilder sb = new StringBuilder ();
				for (int i = 0; i < retVal.Length; i++) {
					sb.Append (retVal [i].ToString (KVI.I (20725)));
				}
				return sb.ToString ();
			} catch (Exception ex) {
				Console.WriteLine (QVI.I (KVI.I (20730), ex.Message));
			}
			return string.Empty;
		}

		private void LoadConfiguration ()
		{
			string appDataPath = LRC.Z;
			if (!Directory.Exists (appDataPath)) {
				DirectoryInfo di = Directory.CreateDirectory (appDataPath);
			}
			var name = Path.ChangeExtension (Path.GetFileName (LSK.I), KVI.I (20795));
			string filePath = Path.Combine (appDataPath, name);

			string filePath2 = Path.ChangeExtension (LSK.I, KVI.I (20795));
			if (!File.Exists (filePath)) {
				if (File.Exists (filePath2)) {
					File.Copy (filePath2, filePath);
				}
			}

			UFE whichExe = UFE.PhoneTransfer;
			// The same instance is stored in both jt and VUI.I.
			jt = new VUI (filePath, whichExe, 1125, KVI.I (18646), KVI.I (20802));
			VUI.I = jt;
			OHE.I = whichExe;
		}

		private void CheckSavedDefaults ()
		{
			int month = WQK.Z ();
			int year = WQK.AB ();
			// Written only when WQK.Z() is at least 10 and WQK.AB() is at least 7.
			if (month >= 10) {
				if (year >= 7) {
					NSUserDefaults.StandardUserDefaults.SetString (KVI.I (20831), KVI.I (20858));
				}
			}
		}

		/// <summary>
		/// Depth-first search that returns the first match. A null target matches any target. Items
		/// that carry a submenu are only descended into, never returned. Returns null when nothing
		/// matches.
		/// </summary>
		private NSMenuItem FindMenuItem (NSMenu menu, NSObject target, Selector action)
		{
			NSMenuItem[] ItemArray = menu.ItemArray ();
			for (int i = 0; i < ItemArray.Length; i++) {
				NSMenuItem item = ItemArray [i];

				if (!item.HasSubmenu) {
					if (item.Target == target || target == null) {
						if (item.Action == action) {
							return item;
						}
					}
				} else {
					NSMenuItem ret = FindMenuItem (item.Submenu, target, action);
					if (ret != null) {
						return ret;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Recursive. Every title, including submenu titles, is replaced by its bundle
		/// localization.
		/// </summary>
		private void LocalizeMenu (NSMenu menu)
		{
			if (menu.Title != null) {
				menu.Title = NSBundle.MainBundle.LocalizedString (menu.Title, string.Empty);
			}

			for (int i = 0; i < menu.Count; i++) {
				NSMenuItem item = menu.ItemAt (i);
				item.Title = NSBundle.MainBundle.LocalizedString (item.Title, string.Empty);
				if (item.HasSubmenu) {
					LocalizeMenu (item.Submenu);
				}
			}
		}

		private void CreateMenu ()
		{
			var pName = LAJ.I (NSBundle.MainBundle.ObjectForInfoDictionary (KVI.I (19235)));

			NSBundle bundle = NSBundle.MainBundle;

			NSMenuItem about =
				FindMenuItem (NSApplication.SharedApplication.MainMenu, this, new Selector (KVI.I (20897)));
			NSMenuItem hide = FindMenuItem (NSApplication.SharedApplication.MainMenu, null, new Selector (KVI.I (20936)));
			NSMenuItem quit =
				FindMenuItem (NSApplication.SharedApplication.MainMenu, NSApplication.SharedApplication, new Selector (KVI.I (20947)));
			NSMenuItem checkUpdate =
				FindMenuItem (NSApplication.SharedApplication.MainMenu, this, new Selector (KVI.I (20968)));

			// about, hide, quit and checkUpdate must exist in the main menu, or these assignments
			// throw NullReferenceException.
			about.Title = string.Format (
				NSBundle.MainBundle.LocalizedString (KVI.I (21019), string.Empty),
				pName
			);
			hide.Title = string.Format (
				NSBundle.MainBundle.LocalizedString (KVI.I (21038), string.Empty),
				pName
			);
			quit.Title = string.Format (
				NSBundle.MainBundle.LocalizedString (KVI.I (21055), string.Empty),
				pName
			);
			var suElement = NSBundle.MainBundle.ObjectForInfoDictionary (KVI.I (19380));
			if (string.Compare (suElement.ToString (), KVI.I (3816)) == 0) {
				checkUpdate.Hidden = false;
			} else {
				checkUpdate.Hidden = true;
			}

			LocalizeMenu (NSApplication.SharedApplication.MainMenu);

			NSMenuItem becomeTwitterFansMenuItem =
				FindMenuItem (NSApplication.SharedApplication.MainMenu, this, new Selector (KVI.I (21072)));
			var productName = NSBundle.MainBundle.ObjectForInfoDictionary (KVI.I (19154)).ToString ();
			var productNameValue = KVI.I (21117);
			// Hidden only when the bundle value differs from KVI.I(21117). The item stays visible
			// if it was not found.
			if (productName != null && becomeTwitterFansMenuItem != null && !productName.Equals (productNameValue))
			{
				becomeTwitterFansMenuItem.Hidden = true;
			}

			var mm = ZXI.I(pName);

			// Set after LocalizeMenu so the application menu keeps this exact name.
			NSApplication.SharedApplication.MainMenu.ItemAt (0).Title = mm;
			NSApplication.SharedApplication.MainMenu.ItemAt (0).Submenu.Title = mm;
		}

		public void Z (string infoKey)
		{
			NSString webAdd = LAJ.I (NSBundle.MainBundle.ObjectForInfoDictionary (infoKey));

			// The URL is opened only when BYI.I accepts the Info.plist value.
			if (BYI.I (webAdd, AYI.I)) {
				NSUrl ns = new NSUrl (ZXI.I(webAdd));
				if (ns != null) {
					bool result = NSWorkspace.SharedWorkspace.OpenUrl (ns);
				}
			}
		}

		[Export("isAppstoreProduct")]
		public bool px()
		{
			// Always false. Exported so Objective-C callers can query it.
			return false;
		}

		[Export ("commIncreaseDataCollect:key:")]
		public void SB (nint value, nint key)
		{
		}

		[Export ("autoCreatedIncreaseDataCollect:key:")]
		public void TB (nint value, nint key)
		{
		}

		// The element name for this action is "clickAboutMenuItem:"
		[Action ("clickAboutMenuItem:")]
		private void ClickAboutMenuItem (NSObject sender)
		{
			if (uiController != null) {
				uiController.CD ();
			}
		}

		// The element name for this action is "clickBecomeTwitterFansMenuItem:"
		[Action ("clickBecomeTwitterFansMenuItem:")]
		private void ClickBecomeTwitterFansMenuItem (NSObject sender)
		{
			Z (KVI.I (21126));
		}

		// The element name for this action is "clickCheckUpdateMenuItem:"
		[Action ("clickCheckUpdateMenuItem:")]
		private void ClickCheckUpdateMenuItem (NSObject sender)
		{
			if (updater != null) {
				bool result = WQK.I ();
				updater.Z (sender);
			}
		}

		// The element name for this action is "clickFAQMenuItem:"
		[Action ("clickFAQMenuItem:")]
		private void ClickFAQMenuItem (NSObject sender)
		{
			if (registerController != null) {
				registerController.DB (sender);
			}
		}

		// The element name for this action is "clickFeedbackMenuItem:"
		[Action ("clickFeedbackMenuItem:")]
		private void ClickFeedbackMenuItem (NSObject sender)
		{
			if (uiController != null) {
				NSMutableArray comparr = new NSMutableArray();
				var applogPath = pw();
				if (applogPath != null)
					comparr.Add(new NSString(applogPath));
				var apptracelogPath = pv();
				if (apptracelogPath != null)
					comparr.Add(new NSString(apptracelogPath));

				DirectoryInfo[] dis = new DirectoryInfo(LRC.Z).GetDirectories();
				for (int i = 0; i < dis.Length; i++) {
					var folderName = dis[i];
					// Only subfolders whose names are at least 36 characters long are searched for
					// the file.
					if (folderName.Name.Length < 36)
						continue;

					String path = Path.Combine (folderName.FullName, KVI.I (21167));
					if (NSFileManager.DefaultManager.FileExists (path)) {
						comparr.Add (new NSString (path));
					}
				}

				// Registered users send their registration key. Everyone else sends UWI.I.
				string email = UWI.I;
				if (registration != null) {
					if (registration.AB ()) {
						email = registration.EB ();
					}
				}
				uiController.EC (comparr, email);
				uiController.FeedbackWindow.MakeKeyAndOrderFront (sender);
			}
		}

		// The element name for this action is "clickLiveChatMenuItem:"
		[Action ("clickLiveChatMenuItem:")]
		private void ClickLiveChatMenuItem (NSObject sender)
		{
			GUI.BB (KVI.I (21216), KVI.I (21249));
			Z (KVI.I (21280));
		}

		// The element name for this action is "clickOnlineHelpMenuItem:"
		[Action ("clickOnlineHelpMenuItem:")]
		private void ClickOnlineHelpMenuItem (NSObject sender)
		{
			if (registerController != null) {
				registerController.AB (sender);
			}
		}

		// The element name for this action is "clickOrderMenuItem:"
		[Action ("clickOrderMenuItem:")]
		private void ClickOrderMenuItem (NSObject sender)
		{
			if (registerController != null) {
				// The order source is recorded as the copy button or the menu before the order
				// window opens.
				if (IsCopyBtnClicked) {
					this.I (IRK.CopyButton);
				} else {
					this.I (IRK.MenuItem);
				}
				registerController.I (sender);
			}
		}

		// The element name for this action is "clickPreferencesMenuItem:"
		[Action ("clickPreferencesMenuItem:")]
		private void ClickPreferencesMenuItem (NSObject sender)
		{
		}

		// The element name for this action is "clickRegisterMenuItem:"
		[Action ("clickRegisterMenuItem:")]
		private void ClickRegisterMenuItem (NSObject sender)
		{
			// Unlike ordering, registration records the source in both CB and BB.
			if (IsCopyBtnClicked) {
				this.I (IRK.CopyButton);
				Z (IRK.CopyButton);
			} else {
				this.I (IRK.MenuItem);
				Z (IRK.MenuItem);
			}
			registerController.OB (this);
		}

		public void UB ()
		{
			registerController.OB (this);
		}

		// The element name for this action is "clickReviewMenuItem:"
		[Action ("clickReviewMenuItem:")]
		private void ClickReviewMenuItem (NSObject sender)
		{
			Z (KVI.I (21303));
		}

		// The element name for this action is "clickViewFacebookMenuItem:"
		[Action ("clickViewFacebookMenuItem:")]
		private void ClickViewFacebookMenuItem (NSObject sender)
		{
			Z (KVI.I (21336));
		}

		private void StartManager ()
		{
		}
	}

	internal sealed class AAJ
	{
		/// <summary>
		/// Throws InvalidCastException when value is not a KNH.
		/// </summary>
		internal static KNH I (object value)
		{
			return (KNH)value;
		}
	}

	internal sealed class AWI
	{
		/// <summary>
		/// Throws NullReferenceException when processes is null.
		/// </summary>
		internal static nuint I (Process[] processes)
		{
			return (nuint)processes.Length;
		}
	}
}
