using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;

using MonoMac.Foundation;
using MonoMac.AppKit;

// The program's classes under this file's names; DeviceNames gives their members these names.
using A;
using Analytics = A.GUI;
using AnalyticsEvents = A.GUI;
using ConnectionEventHandler = A.HZD;
using ConnectionState = A.ZYD;
using ConnectKind = A.CZD;
using ConnectOptions = A.NZD;
using Device = A.LMH;
using DeviceConnectionBase = A.VYD;
using DeviceInfo = A.HIH;
using DevicePlatform = A.UFE;
using DeviceState = A.ZQI;
using DeviceStorage = A.EPH;
using DeviceTask = A.MMK;
using FlowType = A.MQI;
using IDeviceController = A.YQI;
using MainWindowController = A.UQK;
using ModalManager = A.MUI;
using ProgressTask = A.NMK;
using PromptResult = A.VQI;
using SyncableDeviceInfo = A.QJK;
using SyncState = A.RJK;

namespace PhoneTransfer
{
	public partial class DeviceController : NSObject, IDeviceController
	{
		static object stateLock = new object ();

		string caption;
		Device _currentDevice;
		DeviceTask currentTask;
		DeviceState state;
		string _img_path;
		string NoDeviceImage;
		string AndroidDeviceImage;
		string IOSDeviceImage;
		List<string> usedDeviceIds;
		public MainWindowController MainController;
		public FlowType CurrentFlowType;
		NSWindow connectTipWindow;
		NSAlert alert;
		bool _retried;
		public bool IsAuthorizing;
		PanelView panelView;

		public event EventHandler CurrentDeviceChanged;
		public event EventHandler DeviceReady;
		public event EventHandler DeviceLost;

		public DeviceController ()
		{
			// The default flow places this controller on the right panel.
			this.CurrentFlowType = FlowType.nComputerPhone;

			this.NoDeviceImage = System.IO.Path.Combine (NSBundle.MainBundle.ResourcePath, @"Resources/no_device_nocolor.png");
			this.AndroidDeviceImage = System.IO.Path.Combine (NSBundle.MainBundle.ResourcePath, @"Resources/android_rooted.png");
			this.IOSDeviceImage = System.IO.Path.Combine (NSBundle.MainBundle.ResourcePath, @"Resources/iOS_salu.png");
		}

		void OnDeviceConditionChanged (object sender, DeviceConditionChangedEventArgs e)
		{
			base.InvokeOnMainThread (delegate {
				HandleDeviceConditionChanged (sender, e);
			});
		}

		void HandleDeviceConditionChanged (object sender, DeviceConditionChangedEventArgs e)
		{
			int response = 0;
			string deviceName = e.Device.DeviceInfo.DisplayName;
			int states = e.NewStates;
			bool initialized = e.IsInitialized;

			alert = null;

			// Both bits of a mask must be set. The first mask is tested first, so a state matching
			// both shows only the first alert.
			if ((states & 0x10001) == 0x10001) {
				if (initialized) {
					alert = MainController.CreateAlert (AlertKind.HelperRequired, deviceName);
					response = alert.RunSheetModal (MainController.ConnectWindow);
				}
			} else if ((states & 0x10002) == 0x10002) {
				if (initialized) {
					alert = MainController.CreateAlert (AlertKind.HelperRequiredWithoutRoot, deviceName);
					response = alert.RunSheetModal (MainController.ConnectWindow);
				}
			}

			// A response of 1 from either alert launches the helper app.
			if (response == 1) {
				NSWorkspace.SharedWorkspace.LaunchApplication (@"AndroidBackupHelper");
			}

			alert = null;
		}

		void SetState (DeviceState newState)
		{
			state = newState;

			PanelView view = PanelView.Empty;

			switch (newState) {
			case DeviceState.NoDevice:
				Console.WriteLine (@"FlowType = nComputerPhone");
				view = PanelView.Empty;
				break;
			case DeviceState.Connecting:
				Console.WriteLine (@"FlowType = nPhoneComputer");
				view = PanelView.Connecting;
				break;
			case DeviceState.Ready:
				Console.WriteLine (@"ToFlowType = nRecycle");
				view = PanelView.Ready;
				break;
			case DeviceState.Failed:
				Console.WriteLine (@"FlowType = nComputerICloud");
				view = PanelView.Failed;
				break;
			case DeviceState.BackupReady:
				Console.WriteLine (@"FlowType = nICloudComputer");
				view = PanelView.BackupReady;
				break;
			}

			// ApplyPanelView reads this field when it runs, not when it is queued. If several
			// states are set quickly, the panel shows the last one.
			panelView = view;
			Console.WriteLine (panelView);

			BeginInvokeOnMainThread (new NSAction (ApplyPanelView));
		}

		void RefreshMainController ()
		{
			if (MainController != null) {
				MainController.Reload ();
			}
		}

		public void Refresh ()
		{
			// Clearing the cached path and reapplying the current state pushes the view to the
			// panel again without changing state.
			_img_path = string.Empty;
			SetState (state);
			UpdatePanel ();
			UpdateCaption ();
		}

		void UpdateConnection ()
		{
			UpdatePanel ();
			UpdateCaption ();

			if (_currentDevice != null) {
				SetState (DeviceState.Connecting);
				// Connect is queued rather than called directly, so it runs after the Connecting
				// state has been applied.
				BeginInvokeOnMainThread (new NSAction (Connect));
			} else {
				SetState (DeviceState.NoDevice);
			}
		}

		void UpdateCaption ()
		{
			string text = string.Empty;

			if (_currentDevice != null) {
				DeviceInfo info = _currentDevice.DeviceInfo;
				text = string.Format (Strings.Get (367), info.DisplayName);
				Console.WriteLine (Strings.Get (374), text);
			}

			if (MainController != null) {
				BeginInvokeOnMainThread (delegate {
					// nComputerPhone drives the right panel and every other flow the left. The
					// same rule applies in every method that picks a side.
					if (CurrentFlowType == FlowType.nComputerPhone) {
						MainController.SetDeviceName (PanelSide.Right, text);
					} else {
						MainController.SetDeviceName (PanelSide.Left, text);
					}
				});
			}
		}

		void UpdateImage ()
		{
			if (_currentDevice == null) {
				return;
			}

			if (_currentDevice.DeviceInfo.Platform == DevicePlatform.Android) {
				_img_path = AndroidDeviceImage;
			} else if (_currentDevice.DeviceInfo.Platform == DevicePlatform.ITunesBackup) {
				_img_path = IOSDeviceImage;
			} else {
				_img_path = NoDeviceImage;
			}

			SetImage (_img_path);
		}

		void SetImage (string path)
		{
			Console.WriteLine (Strings.Get (411), path);

			// InvokeOnMainThread waits for the main thread while holding the lock. SetImageAsync
			// exists so callers don't block on that wait.
			lock (this) {
				base.InvokeOnMainThread (delegate {
					// A failed image load or update is only logged. The previous image stays.
					try {
						Console.WriteLine ("cacheImgPath:{0}", path);

						NSImage image = new NSImage (path);

						if (CurrentFlowType == FlowType.nComputerPhone) {
							MainController.SetDeviceImage (PanelSide.Right, image);
						} else {
							MainController.SetDeviceImage (PanelSide.Left, image);
						}
					} catch (Exception) {
						Console.WriteLine ("Failed to WritePNGToCahePath");
					}
				});
			}
		}

		void SetImageAsync (string path)
		{
			ThreadPool.QueueUserWorkItem (pathState => SetImage ((string)pathState), path);
		}

		public void Reload ()
		{
			if (_currentDevice == null) {
				return;
			}

			_currentDevice.Connection.CreateReloadTask (null, null);
		}

		/// <summary>
		/// A Connected device is marked ready at once and raises DeviceReady. A device already
		/// Connecting only updates the panel. Any other state starts a new connect task.
		/// </summary>
		public void Connect ()
		{
			if (_currentDevice == null) {
				return;
			}

			if (_currentDevice.Connection.State == ConnectionState.Connected) {
				// iTunes backups get BackupReady instead of Ready.
				if (_currentDevice.DeviceInfo.Platform == DevicePlatform.ITunesBackup) {
					SetState (DeviceState.BackupReady);
				} else {
					SetState (DeviceState.Ready);
				}
				OnDeviceReady (EventArgs.Empty);
			} else if (_currentDevice.Connection.State == ConnectionState.Connecting) {
				SetState (DeviceState.Connecting);
			} else {
				SetState (DeviceState.Connecting);
				StartConnectTask ();
			}
		}

		void StartConnectTask ()
		{
			Console.WriteLine (Strings.Get (655), _currentDevice.DeviceInfo.DisplayName);

			if (_currentDevice != null) {
				DeviceTask task = _currentDevice.Connection.CreateConnectTask (ConnectKind.Full, IntPtr.Zero, ConnectOptions.None, null, null);
				currentTask = task;
				// Progress is attached only when a task was created. A null task leaves the panel
				// in Connecting.
				if (task != null) {
					((ProgressTask)task).ProgressChanged += new ProgressChangedEventHandler (OnConnectProgressChanged);
				}
			}
		}

		void OnConnectProgressChanged (object sender, ProgressChangedEventArgs e)
		{
			BeginInvokeOnMainThread (delegate {
				Console.WriteLine ("DeviceController__OnProgressChanged__Transfer___{0}", e.ProgressPercentage);

				if (MainController != null) {
					if (CurrentFlowType == FlowType.nComputerPhone) {
						// Percentage is turned into a fraction, so 45 becomes 0.45f.
						MainController.SetProgress (PanelSide.Right, e.ProgressPercentage / 100f);
					} else {
						MainController.SetProgress (PanelSide.Left, e.ProgressPercentage / 100f);
					}
				}
			});
		}

		void ReportConnectionFailure ()
		{
			using (new NSAutoreleasePool ()) {
				Device device = _currentDevice;
				// Does nothing if the device is already Connected. Otherwise it records the
				// failure and moves the panel to Failed.
				if (device != null && device.Connection.State != ConnectionState.Connected) {
					AnalyticsEvents.Begin (Strings.Get (718));
					Analytics.Set (Strings.Get (759), device.DeviceInfo.Manufacturer + Strings.Get (794) + device.DeviceInfo.Model);
					Analytics.Mark (Strings.Get (797), Strings.Get (828));
					SetState (DeviceState.Failed);
				}
			}
		}

		void OnDeviceInitialized (object sender, EventArgs e)
		{
			Console.WriteLine (Strings.Get (855));

			// The sync task starts regardless of initialization. Tracking and completion run only
			// once the connection reports IsInitialized.
			if (((SyncableDeviceInfo)_currentDevice.DeviceInfo).SyncState != SyncState.Synced) {
				DeviceTask task = ((SyncableDeviceInfo)_currentDevice.DeviceInfo).CreateSyncTask (null, null);
				if (task != null) {
					task.Start ();
				}
			}

			if (_currentDevice != null) {
				if (_currentDevice.Connection.IsInitialized) {
					TrackDeviceModel ();
					TrackDeviceDetails ();
					CompleteInitialization (sender, e);
				}
			}
		}

		void OnOperationStarted (object sender, EventArgs e)
		{
			BeginInvokeOnMainThread (new NSAction (ShowOperationInProgress));
		}

		void OnOperationEnded (object sender, EventArgs e)
		{
			BeginInvokeOnMainThread (new NSAction (HideOperationInProgress));
		}

		void CompleteInitialization (object sender, EventArgs e)
		{
			UpdateCaption ();
			UpdatePanel ();

			Console.WriteLine (Strings.Get (932), _currentDevice.DeviceInfo.DisplayName);

			if (_currentDevice.DeviceInfo.Platform == DevicePlatform.ITunesBackup) {
				SetState (DeviceState.BackupReady);
			} else {
				SetState (DeviceState.Ready);
			}

			OnDeviceReady (e);
		}

		void OnConnectionLost (object sender, EventArgs e)
		{
			Console.WriteLine (Strings.Get (1005));

			if (_currentDevice != null) {
				// Only a loss on the current device's connection counts. A late event from a
				// connection already swapped out is ignored.
				if (sender == (object)_currentDevice.Connection) {
					SetState (DeviceState.Failed);

					EventHandler handler = DeviceLost;
					if (handler != null) {
						handler (this, e);
					}
				}
			}
		}

		void OnConnecting (object sender, EventArgs e)
		{
			Console.WriteLine (Strings.Get (1040));
			SetState (DeviceState.Connecting);
		}

		void OnConnectionStep (object sender, ConnectionStepEventArgs e)
		{
			BeginInvokeOnMainThread (delegate {
				HandleConnectionStep (sender, e);
			});
		}

		void HandleConnectionStep (object sender, ConnectionStepEventArgs e)
		{
			Console.WriteLine (Strings.Get (1075));

			Device device = _currentDevice;
			// Once the connection is initialized, late prompt steps are ignored.
			if (device == null || device.Connection.IsInitialized) {
				return;
			}

			PromptResult result = PromptResult.None;

			switch (e.Step) {
			case ConnectionStep.UsbDebuggingRequired:
				// Each prompt is guarded by its Phase. The step event can repeat while the
				// blocking prompt is still open, and the guard keeps a second copy from stacking.
				// Phase goes back to None once the prompt closes, so a later step of the same kind
				// prompts again.
				if (device.Connection.Phase != PromptPhase.UsbDebugging) {
					device.Connection.Phase = PromptPhase.UsbDebugging;
					QuitAllSheets ();
					result = ShowBlockingWindow (MainController.USBDebugTipWindow, GetSheetParent ());
					if (result == PromptResult.Cancel) {
						device.Connection.CancelDetect ();
					}
					device.Connection.Phase = PromptPhase.None;
				}
				break;

			case ConnectionStep.AuthorizationRequired:
				if (device.Connection.Phase != PromptPhase.Authorization) {
					device.Connection.Phase = PromptPhase.Authorization;
					QuitAllSheets ();

					if (device.DeviceInfo.Platform == DevicePlatform.IOS) {
						Console.WriteLine (Strings.Get (1239));
						result = TryShowIOSTrustAlert ();
						if (result == PromptResult.Cancel) {
							device.Connection.CancelDetect ();
						}
					} else {
						Console.WriteLine (Strings.Get (1126));
						result = ShowAndroidAuthorizeTip ();
						if (result == PromptResult.Abort) {
							device.Connection.CancelDetect ();
						}
					}

					device.Connection.Phase = PromptPhase.None;
				}
				break;

			case ConnectionStep.InstallationRequired:
				if (device.Connection.Phase != PromptPhase.Installation) {
					device.Connection.Phase = PromptPhase.Installation;
					QuitAllSheets ();
					Console.WriteLine (Strings.Get (1344));
					if (TryShowInstallAlert () == PromptResult.Cancel) {
						device.Connection.CancelDetect ();
					}
					device.Connection.Phase = PromptPhase.None;
				}
				break;

			case ConnectionStep.ReconnectRequired:
				if (device.Connection.Phase != PromptPhase.Reconnect) {
					device.Connection.Phase = PromptPhase.Reconnect;
					QuitAllSheets ();
					Console.WriteLine (Strings.Get (1445));
					result = ShowBlockingWindow (MainController.AndroidReconnectTipWindow, GetSheetParent ());
					device.Connection.Phase = PromptPhase.None;
					if (result == PromptResult.Cancel) {
						device.Connection.CancelDetect ();
					}
				}
				break;

			case ConnectionStep.Connected:
				QuitAllSheets ();
				break;

			case ConnectionStep.UnlockRequired:
				if (device.Connection.Phase != PromptPhase.Unlock) {
					device.Connection.Phase = PromptPhase.Unlock;
					QuitAllSheets ();
					result = PromptResult.None;
					NSWindow attachedSheet = MainController.ConnectWindow.AttachedSheet;
					// As in ShowBlockingWindow, the alert is skipped when some other sheet is
					// attached.
					if (attachedSheet == null || attachedSheet == MainController.TransferWindow) {
						alert = MainController.CreateAlert (AlertKind.UnlockDevice, device.DeviceInfo.DisplayName);
						result = (PromptResult)alert.RunSheetModal (GetSheetParent ());
						if (result == PromptResult.Cancel) {
							device.Connection.CancelDetect ();
						}
					}
					device.Connection.Phase = PromptPhase.None;
				}
				break;

			// Both ready steps start the transfer for this panel's side without waiting for user
			// input.
			case ConnectionStep.ReadyForBackup:
			case ConnectionStep.ReadyForRestore:
				MainController.StartButtonClicked (CurrentFlowType != FlowType.nComputerPhone ? PanelSide.Left : PanelSide.Right, true);
				break;

			case ConnectionStep.PermissionRequired:
				if (device.Connection.Phase != PromptPhase.Permission) {
					device.Connection.Phase = PromptPhase.Permission;
					QuitAllSheets ();
					result = PromptResult.None;
					NSWindow attachedSheet = MainController.ConnectWindow.AttachedSheet;
					if (attachedSheet == null || attachedSheet == MainController.TransferWindow) {
						alert = MainController.CreateAlert (AlertKind.GrantPermission, device.DeviceInfo.DisplayName);
						result = (PromptResult)alert.RunSheetModal (GetSheetParent ());
						if (result == PromptResult.Cancel) {
							device.Connection.CancelDetect ();
						}
					}
					device.Connection.Phase = PromptPhase.None;
				}
				break;
			}
		}

		void OnConnectionStateChanged (object sender, EventArgs e)
		{
			// InvokeOnMainThread waits for the handler, so the lock is held until
			// HandleConnectionStateChanged finishes. That serialises state-change handling across
			// threads.
			lock (stateLock) {
				base.InvokeOnMainThread (delegate {
					HandleConnectionStateChanged (sender, e);
				});
			}
		}

		/// <summary>
		/// Clearing currentTask first keeps Cancel from cancelling a task whose connection state
		/// has already moved on.
		/// </summary>
		void HandleConnectionStateChanged (object sender, EventArgs e)
		{
			currentTask = null;

			Console.WriteLine (Strings.Get (1540));

			Device device = _currentDevice;
			// Nothing is reported while the manager is exiting or once the connection is
			// Connected.
			if (device != null && !DeviceManager.IsExiting && device.Connection.State != ConnectionState.Connected) {
				if (device.Connection.State == ConnectionState.GuideRequired) {
					// The guide is shown only when no sheet is attached. A Wi-Fi transport gets
					// guide window 1, anything else gets 0.
					if (MainController.ConnectWindow.AttachedSheet == null) {
						NSWindow guideWindow;
						if (device.Connection.Endpoint.Transport == TransportKind.Wifi) {
							guideWindow = MainController.GetGuideWindow (1);
						} else {
							guideWindow = MainController.GetGuideWindow (0);
						}

						device.Connection.Phase = PromptPhase.Guide;
						PromptResult result = ShowBlockingWindow (guideWindow, MainController.ConnectWindow);
						device.Connection.Phase = PromptPhase.None;

						if (result == PromptResult.Abort) {
							ReportConnectionFailure ();
						}
					}
				} else {
					ReportConnectionFailure ();
				}
			}

			// This runs on every state change, so any prompt still open from an earlier step is
			// closed.
			QuitAllSheets ();
		}

		void OnConnectConfirming (object sender, CancelEventArgs e)
		{
			Console.WriteLine (Strings.Get (1575));

			if (!e.Cancel) {
				BeginInvokeOnMainThread (new NSAction (Connect));
			} else {
				ReportConnectionFailure ();
			}
		}

		void OnPromptClosed (object sender, PromptClosedEventArgs e)
		{
			if (e.Action == PromptAction.Retry) {
				BeginInvokeOnMainThread (new NSAction (RetryConnection));
			}
		}

		void OnGuideClosed (object sender, PromptClosedEventArgs e)
		{
			if (e.Action == PromptAction.Retry) {
				BeginInvokeOnMainThread (new NSAction (RetryConnection));
			} else if (e.Action == PromptAction.Abort) {
				BeginInvokeOnMainThread (new NSAction (QuitAllSheets));
				ReportConnectionFailure ();
			}
		}

		void OnDeviceInfoChanged (object sender, EventArgs e)
		{
			Console.WriteLine (Strings.Get (1610));
			UpdateCaption ();
		}

		void OnCurrentDeviceChanged (EventArgs e)
		{
			UpdateConnection ();

			EventHandler handler = CurrentDeviceChanged;
			if (handler != null) {
				handler (this, e);
			}
		}

		void OnDeviceReady (EventArgs e)
		{
			Console.WriteLine (Strings.Get (1663));

			EventHandler handler = DeviceReady;
			if (handler != null) {
				handler (this, e);
			}
		}

		/// <summary>
		/// Stops device detection and the pending connect task. Either may be absent.
		/// </summary>
		public void Cancel ()
		{
			if (_currentDevice != null) {
				_currentDevice.Connection.CancelDetect ();
			}

			DeviceTask task = currentTask;
			if (task != null) {
				task.Cancel ();
			}
		}

		/// <summary>
		/// Shows the window only when nothing is attached to ConnectWindow, or when the attached
		/// sheet is TransferWindow. Otherwise it returns None without showing anything, and no
		/// caller treats None as cancel.
		/// </summary>
		PromptResult ShowBlockingWindow (NSWindow window, NSWindow docWindow)
		{
			PromptResult result = PromptResult.None;

			NSWindow attachedSheet = MainController.ConnectWindow.AttachedSheet;
			if (attachedSheet == null || attachedSheet == MainController.TransferWindow) {
				ModalManager.GetDefault ().DocWindow = docWindow;
				// This is recorded so QuitAllSheets can close the window while RunModal is
				// blocking.
				this.connectTipWindow = window;

				result = (PromptResult)ModalManager.GetDefault ().RunModal (window);

				this.connectTipWindow = null;
			}

			return result;
		}

		PromptResult ShowAndroidAuthorizeTip ()
		{
			PromptResult result = PromptResult.None;

			_retried = false;

			// True only while the authorize tip is running modally.
			IsAuthorizing = true;

			result = ShowBlockingWindow (MainController.AndroidAuthorizeTipWindow, GetSheetParent ());

			IsAuthorizing = false;

			// Authorized overrides whatever button closed the tip, so a closed tip on an
			// authorized phone counts as Ok.
			if (_currentDevice != null) {
				if (_currentDevice.Connection.State == ConnectionState.Authorized) {
					result = PromptResult.Ok;
				}
			}

			return result;
		}

		PromptResult ShowIOSTrustAlert ()
		{
			_currentDevice.Connection.Phase = PromptPhase.Authorization;

			alert = MainController.CreateAlert (AlertKind.TrustComputer, _currentDevice.DeviceInfo.DisplayName);
			PromptResult result = (PromptResult)alert.RunSheetModal (GetSheetParent ());

			if (_currentDevice != null) {
				_currentDevice.Connection.Phase = PromptPhase.None;
			}

			alert = null;

			return result;
		}

		PromptResult TryShowIOSTrustAlert ()
		{
			PromptResult result = PromptResult.None;

			NSWindow attachedSheet = MainController.ConnectWindow.AttachedSheet;
			if (attachedSheet == null || attachedSheet == MainController.TransferWindow) {
				result = ShowIOSTrustAlert ();
			}

			return result;
		}

		PromptResult ShowInstallAlert ()
		{
			_currentDevice.Connection.Phase = PromptPhase.Installation;

			alert = MainController.CreateAlert (AlertKind.InstallHelper, _currentDevice.DeviceInfo.DisplayName);
			PromptResult result = (PromptResult)alert.RunSheetModal (GetSheetParent ());

			if (_currentDevice != null) {
				_currentDevice.Connection.Phase = PromptPhase.None;
			}

			alert = null;

			return result;
		}

		PromptResult TryShowInstallAlert ()
		{
			PromptResult result = PromptResult.None;

			NSWindow attachedSheet = MainController.ConnectWindow.AttachedSheet;
			if (attachedSheet == null || attachedSheet == MainController.TransferWindow) {
				result = ShowInstallAlert ();
			}

			return result;
		}

		NSWindow GetSheetParent ()
		{
			NSWindow attachedSheet = MainController.ConnectWindow.AttachedSheet;
			if (attachedSheet != null) {
				return attachedSheet;
			}

			return MainController.ConnectWindow;
		}

		/// <summary>
		/// Ending the sheet and stopping the modal loop makes the blocked RunSheetModal or RunModal
		/// call return. Clearing the fields makes a repeated call a no-op.
		/// </summary>
		void QuitAllSheets ()
		{
			NSAlert openAlert = alert;
			if (openAlert != null) {
				NSApplication.SharedApplication.EndSheet ((NSWindow)openAlert.Window);
				NSApplication.SharedApplication.StopModalWithCode (-1002);
				alert = null;
			}

			NSWindow tipWindow = connectTipWindow;
			if (tipWindow != null) {
				NSApplication.SharedApplication.StopModalWithCode (-1002);
				tipWindow.Close ();
				connectTipWindow = null;
			}
		}

		/// <summary>
		/// Picks devices round-robin, skipping the two passed in. Ids never used win first;
		/// otherwise the used id nearest the front of the list is taken and moved to the end.
		/// Example: used [A,B,C], all connected, first=A, second=null gives B and leaves [A,C,B].
		/// If nothing qualifies, CurrentDevice is left unchanged.
		/// </summary>
		public void SelectNextDevice (Device first, Device second)
		{
			if (usedDeviceIds == null) {
				usedDeviceIds = new List<string> ();
			}

			Device[] devices = DeviceManager.Instance.GetDevices ();

			foreach (Device device in devices) {
				string id = device.Connection.Endpoint.Id;
				if (device != first && device != second) {
					if (!usedDeviceIds.Contains (id)) {
						CurrentDevice = device;
						usedDeviceIds.Add (id);
						return;
					}
				}
			}

			// Iterates over a copy because the loop removes and re-adds ids. Ids whose device is
			// no longer connected are dropped along the way.
			foreach (string id in usedDeviceIds.ToArray ()) {
				Device device = FindDevice (id, devices);
				if (device != null) {
					if (device != first && device != second) {
						CurrentDevice = device;
						usedDeviceIds.Remove (id);
						usedDeviceIds.Add (id);
						return;
					}
				} else {
					usedDeviceIds.Remove (id);
				}
			}
		}

		static Device FindDevice (string id, Device[] devices)
		{
			foreach (Device device in devices) {
				string deviceId = device.Connection.Endpoint.Id;
				if (string.Equals (deviceId, id)) {
					return device;
				}
			}

			return null;
		}

		void TrackPlatform ()
		{
			using (new NSAutoreleasePool ()) {
				switch (_currentDevice.DeviceInfo.Platform) {
				case DevicePlatform.Android:
					Analytics.Add (Strings.Get (1698), Strings.Get (1731));
					break;
				case DevicePlatform.IOS:
					Analytics.Add (Strings.Get (1698), Strings.Get (1774));
					break;
				case DevicePlatform.WindowsPhone:
					Analytics.Add (Strings.Get (1698), Strings.Get (1815));
					break;
				}
			}
		}

		void TrackDeviceModel ()
		{
			using (new NSAutoreleasePool ()) {
				DevicePlatform platform = _currentDevice.DeviceInfo.Platform;

				if (platform == DevicePlatform.IOS) {
					IOSDeviceInfo iosInfo = _currentDevice.DeviceInfo as IOSDeviceInfo;
					if (iosInfo != null) {
						Analytics.Add (Strings.Get (1858), Path.Combine (Strings.Get (1885), iosInfo.BuildVersion));
						Console.WriteLine (Strings.Get (1892));
					}
				} else if (platform == DevicePlatform.WindowsPhone) {
					string manufacturer = _currentDevice.DeviceInfo.Manufacturer;
					if (!string.IsNullOrEmpty (manufacturer)) {
						// Case-insensitive substring match on the manufacturer name.
						if (manufacturer.IndexOf (Strings.Get (1949), StringComparison.CurrentCultureIgnoreCase) >= 0) {
							Analytics.Add (Strings.Get (1858), Strings.Get (1960));
							Console.WriteLine (Strings.Get (1977));
						}
					}
				}
			}
		}

		void TrackDeviceDetails ()
		{
			using (new NSAutoreleasePool ()) {
				DeviceInfo info = _currentDevice.DeviceInfo;

				switch (info.Platform) {
				case DevicePlatform.Android:
					Analytics.Set (Strings.Get (2042), TextHelper.Clean (info.Platform.ToString () + Strings.Get (794) + info.OSVersion));
					if (info.HasRoot) {
						Analytics.Add (Strings.Get (2087), Strings.Get (2108));
					} else {
						Analytics.Add (Strings.Get (2087), Strings.Get (2117));
					}
					break;
				case DevicePlatform.IOS:
					Analytics.Set (Strings.Get (2130), TextHelper.Clean (info.Platform.ToString () + Strings.Get (794) + info.OSVersion));
					break;
				case DevicePlatform.WindowsPhone:
					Analytics.Set (Strings.Get (2167), TextHelper.Clean (info.Platform.ToString () + Strings.Get (794) + info.OSVersion));
					break;
				}

				string model = TextHelper.Clean (info.Manufacturer + Strings.Get (587) + info.Model);
				Analytics.Set (Strings.Get (2212), model.ToUpper ());
				Analytics.Set (Strings.Get (2245), info.Manufacturer.ToUpper ());

				if (!string.IsNullOrEmpty (info.Carrier)) {
					Analytics.Set (Strings.Get (2268), info.Carrier.ToUpper ());
				}

				Analytics.Set (Strings.Get (2295), string.Format (Strings.Get (2328), info.ScreenSize.Width, info.ScreenSize.Height));

				DeviceStorage storage = _currentDevice.Storage;
				// The size reported is the sum of the internal, system and external capacities.
				Analytics.Set (Strings.Get (2343), FormatSize (storage.Internal.Capacity + storage.SystemPartition.Capacity + storage.External.Capacity));

				if (storage.Internal.Capacity > 0L) {
					Analytics.Add (Strings.Get (2370), Strings.Get (2383));
				}
				if (storage.External.Capacity > 0L) {
					Analytics.Add (Strings.Get (2370), Strings.Get (2398));
				}
				// The third tag is added only when neither internal nor external storage has
				// capacity.
				if (storage.External.Capacity <= 0L && storage.Internal.Capacity <= 0L) {
					Analytics.Add (Strings.Get (2370), Strings.Get (2417));
				}

				// Integer division yields whole gibibytes before rounding, so 31,999,999,999 bytes
				// gives 29.
				Analytics.Set (Strings.Get (2426), TextHelper.Round (storage.Internal.Capacity / 1024L / 1024L / 1024L, 2L));
			}
		}

		/// <summary>
		/// Uses binary steps with integer division, so fractions are dropped: 1,600 gives 1 with
		/// the second format, and 3,221,225,472 gives 3 with the fourth. Zero, negative and sizes
		/// of 1024^4 or more return an empty string.
		/// </summary>
		string FormatSize (long size)
		{
			string text = string.Empty;

			if (size > 0L && size < 1024L) {
				text = string.Format (Strings.Get (2451), size);
			} else if (size >= 1024L && size < 1048576L) {
				text = string.Format (Strings.Get (2460), size / 1024L);
			} else if (size >= 1048576L && size < 1073741824L) {
				text = string.Format (Strings.Get (2471), size / 1048576L);
			} else if (size >= 1073741824L && size < 1099511627776L) {
				text = string.Format (Strings.Get (2482), size / 1073741824L);
			}

			return text;
		}

		public FlowType FlowType {
			get {
				return CurrentFlowType;
			}
			set {
				CurrentFlowType = value;
			}
		}

		public string Caption {
			get {
				return caption;
			}
			set {
				// Only a changed value triggers a caption refresh.
				if (value != caption) {
					caption = value;
					UpdateCaption ();
				}
			}
		}

		[Browsable (false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public DeviceState State {
			get {
				return state;
			}
			// Goes through SetState so the panel view is updated too.
			set {
				SetState (value);
			}
		}

		[Browsable (false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public Device CurrentDevice {
			get {
				return _currentDevice;
			}
			// Setting the same device does nothing. Handlers are detached from the old connection
			// before the swap so its later events cannot reach this panel. Removal only works
			// because the same methods are used as when attaching.
			set {
				if (value != _currentDevice) {
					if (_currentDevice != null) {
						DeviceConnectionBase connection = (DeviceConnectionBase)_currentDevice.Connection;
						connection.Initialized -= new EventHandler (OnDeviceInitialized);
						connection.Lost -= new EventHandler (OnConnectionLost);
						connection.Connecting -= new ConnectionEventHandler (OnConnecting);
						connection.StepChanged -= new ConnectionStepEventHandler (OnConnectionStep);
						connection.StateChanged -= new ConnectionEventHandler (OnConnectionStateChanged);
						_currentDevice.Connection.Endpoint.Changed -= new EventHandler (OnDeviceInfoChanged);

						// The old panel is reset before the new device is shown. ResetPanel is
						// queued, so it runs on the main thread after this setter returns.
						SetState (DeviceState.NoDevice);
						BeginInvokeOnMainThread (new NSAction (ResetPanel));
					}

					_currentDevice = value;

					if (_currentDevice != null) {
						UpdateImage ();

						DeviceConnectionBase connection = (DeviceConnectionBase)_currentDevice.Connection;
						connection.Initialized += new EventHandler (OnDeviceInitialized);
						connection.Lost += new EventHandler (OnConnectionLost);
						connection.Connecting += new ConnectionEventHandler (OnConnecting);
						connection.StepChanged += new ConnectionStepEventHandler (OnConnectionStep);
						connection.StateChanged += new ConnectionEventHandler (OnConnectionStateChanged);
						_currentDevice.Connection.Endpoint.Changed += new EventHandler (OnDeviceInfoChanged);
					}

					// This runs even when the new value is null, so the panel falls back to
					// NoDevice.
					OnCurrentDeviceChanged (EventArgs.Empty);
				}
			}
		}

		void ApplyPanelView ()
		{
			if (CurrentFlowType == FlowType.nComputerPhone) {
				if (MainController != null) {
					MainController.SetPanelState (PanelSide.Right, panelView);
				}
			} else if (MainController != null) {
				MainController.SetPanelState (PanelSide.Left, panelView);
			}
		}

		void ShowOperationInProgress ()
		{
			if (CurrentFlowType == FlowType.nComputerPhone) {
				if (MainController != null) {
					Console.WriteLine (Strings.Get (2493));
					MainController.SetBusyState (BusyState.Busy);

					// The occupied alert attaches to TransferWindow when ConnectWindow already has
					// a sheet, and to ConnectWindow otherwise.
					if (_currentDevice.Connection.State == ConnectionState.Occupied) {
						Console.WriteLine (Strings.Get (2544));

						if (MainController.ConnectWindow.AttachedSheet == null) {
							alert = MainController.CreateAlert (AlertKind.DeviceOccupied, _currentDevice.DeviceInfo.DisplayName);
							alert.RunSheetModal (MainController.ConnectWindow);
							alert = null;
						} else {
							alert = MainController.CreateAlert (AlertKind.DeviceOccupied, _currentDevice.DeviceInfo.DisplayName);
							alert.RunSheetModal (MainController.TransferWindow);
							alert = null;
						}
					} else {
						Console.WriteLine (Strings.Get (2583));
					}
				}
			}
		}

		void HideOperationInProgress ()
		{
			Console.WriteLine (Strings.Get (2644));
			MainController.SetBusyState (BusyState.None);

			// Closes an occupied alert left open when the operation ends.
			if (alert != null) {
				NSApplication.SharedApplication.EndSheet ((NSWindow)alert.Window);
				NSApplication.SharedApplication.StopModal ();
				alert = null;
			}
		}

		void RetryConnection ()
		{
			QuitAllSheets ();
			_retried = true;
			Connect ();
		}

		void ResetPanel ()
		{
			QuitAllSheets ();

			if (CurrentFlowType == FlowType.nComputerPhone) {
				MainController.SetProgress (PanelSide.Right, 0f);
			} else {
				MainController.SetProgress (PanelSide.Left, 0f);
			}
		}
	}
}
