/*
 * Drives a phone-to-phone transfer window by keeping two slot objects, sourceSlot and
 * destinationSlot, and moving their devices between them as devices arrive, leave or are picked by
 * the user. Device arrival and removal are handled on thread-pool threads. Those threads fill the
 * slots according to transferMode and recount effectiveDeviceCount. Slot and selector events then
 * rebuild the category list in contentSelector and re-evaluate the transfer button on the main
 * thread. The constructor sets packageManager's back reference to this object, so the JRI
 * callbacks further down (KB, MB, I, Z, EB and others) land here and are forwarded to the view.
 */
namespace A
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using System.Text;
	using System.Threading;
	using MonoMac;
	using MonoMac.AppKit;
	using MonoMac.Foundation;
	using MonoMac.ObjCRuntime;
	using PhoneTransfer;
	using UQI = PhoneTransfer.DeviceController;

	public partial class QSI : NSWindowDelegate, FRI
	{
		/// <summary>
		/// Panel tied to the source side; its FB is set to MQI.I when the components are created.
		/// </summary>
		private UQI sourcePanel;

		/// <summary>
		/// Panel tied to the destination side; its l is set to MQI.Z when the components are
		/// created.
		/// </summary>
		private UQI destinationPanel;

		/// <summary>
		/// Receives the current source and destination before every show or clear call, and
		/// supplies the selection that drives UpdateTransferButton.
		/// </summary>
		private JSI contentSelector;

		/// <summary>
		/// Receives most Android-mode calls, and its FB also holds the package platform chosen by
		/// op and read back when the transfer start is logged.
		/// </summary>
		private JRI packageManager;

		/// <summary>
		/// SwapDevices exchanges this reference with destinationSlot, so whichever slot object is
		/// held here always carries the source handlers.
		/// </summary>
		private YQI sourceSlot;

		private YQI destinationSlot;

		/// <summary>
		/// Only read by IsReady; nothing shown assigns it, so it stays false.
		/// </summary>
		private bool isReady;

		/// <summary>
		/// Checked for null in the thread-pool paths before use; several main-thread paths use it
		/// without a check.
		/// </summary>
		private UQK view;

		private JTI transferTask;

		/// <summary>
		/// Set only by SB(bool), and cleared whenever the destination leaves or the sides are
		/// swapped, so a new destination starts unchecked.
		/// </summary>
		private bool includeAppsAndDocs;

		/// <summary>
		/// Devices whose DeviceConnector request was not canceled; ShowContents consumes each entry
		/// once to force a full content show.
		/// </summary>
		private List<LMH> forceShowDevices = new List<LMH>();

		/// <summary>
		/// Total device count minus LockDown entries (and, in WPIOS mode, minus WinPhone entries),
		/// e.g. three devices with one LockDown gives 2.
		/// </summary>
		private int effectiveDeviceCount;

		private NSWindow modalWindow;

		private JRK transferMode;

		/// <summary>
		/// Replaced by PB(object, EventArgs, int); while its ov() is true, removals of an iOS
		/// source are ignored and new iOS devices are matched against the source.
		/// </summary>
		private YSI wipeSession;

		/// <summary>
		/// In WPIOS mode AC() moves this device into the source slot ahead of any other candidate,
		/// then resets it to BWI.I.
		/// </summary>
		private LMH pendingDevice;

		/// <summary>
		/// Set once a LockDown prompt has been shown; reset only when the last LockDown device is
		/// removed, so the prompt appears once per episode.
		/// </summary>
		private bool lockDownPrompted;

		private bool lockDownPromptSuppressed;

		public event EventHandler StateChanged;

		public QSI()
		{
			this.effectiveDeviceCount = 0;
			Console.WriteLine("QSI");
			this.CreateComponents();
		}

		private void AttachSlotEvents()
		{
			// Detaching first means a repeated call leaves the slot handlers attached only once,
			// because C# removes a delegate with the same target and method.
			this.DetachSlotEvents();
			if (this.sourceSlot != null)
			{
				this.sourceSlot.CB += new EventHandler(this.OnSourceDeviceChanged);
				this.sourceSlot.DB += new EventHandler(this.OnSourceDeviceLoaded);
				this.sourceSlot.EB += new EventHandler(this.OnSourceDeviceUnloaded);
			}
			if (this.contentSelector != null)
			{
				this.contentSelector.DB += new EventHandler(this.OnSelectionChanged);
			}
			if (this.destinationSlot != null)
			{
				this.destinationSlot.CB += new EventHandler(this.OnDestinationDeviceChanged);
				this.destinationSlot.DB += new EventHandler(this.OnDestinationDeviceLoaded);
				this.destinationSlot.EB += new EventHandler(this.OnDestinationDeviceUnloaded);
			}
		}

		private void DetachSlotEvents()
		{
			if (this.sourceSlot != null)
			{
				this.sourceSlot.CB -= new EventHandler(this.OnSourceDeviceChanged);
				this.sourceSlot.DB -= new EventHandler(this.OnSourceDeviceLoaded);
				this.sourceSlot.EB -= new EventHandler(this.OnSourceDeviceUnloaded);
			}
			if (this.destinationSlot != null)
			{
				this.destinationSlot.CB -= new EventHandler(this.OnDestinationDeviceChanged);
				this.destinationSlot.DB -= new EventHandler(this.OnDestinationDeviceLoaded);
				this.destinationSlot.EB -= new EventHandler(this.OnDestinationDeviceUnloaded);
			}
		}

		private void CreateComponents()
		{
			this.sourcePanel = new UQI();
			this.destinationPanel = new UQI();
			this.contentSelector = new JSI();
			this.packageManager = new JRI();
			// This back reference makes the FRI callback methods below receive packageManager's
			// progress and status.
			this.packageManager.Delegate = this;
			this.sourcePanel.FB = MQI.I;
			this.destinationPanel.l = MQI.Z;
		}

		public LRI PB(KRK platForm)
		{
			// Any platform not matched below, including WindowsX64, maps to LRI.I;
			// LogTransferStart maps these values back to readable labels.
			LRI lri = LRI.I;
			if (platForm == KRK.WindowsX64)
			{
				lri = LRI.I;
			}
			else if (platForm == KRK.WindowsX86)
			{
				lri = LRI.Z;
			}
			else if (platForm == KRK.MacX86)
			{
				lri = LRI.AB;
			}
			else if (platForm == KRK.WindowsARM)
			{
				lri = LRI.BB;
			}
			else if (platForm == KRK.LinuxX86)
			{
				lri = LRI.DB;
			}
			else if (platForm == KRK.LinuxX64)
			{
				lri = LRI.EB;
			}
			else
			{
				lri = LRI.I;
			}
			return lri;
		}

		public void op(KRK platForm)
		{
			this.packageManager.Platform = this.PB(platForm);
		}

		public void QB(KRK platForm)
		{
			LRI platform = this.PB(platForm);
			this.packageManager.GB(platform);
		}

		public void PB(NSDictionary appData)
		{
			// Contents are cleared before the new app data is loaded so the selector does not keep
			// categories from the earlier package.
			this.ClearContents(true);
			this.packageManager.FB(appData);
			this.UpdateTransferButton();
		}

		public void SB(NSString pksPath, NSString md5)
		{
			// Every package-manager pass-through below is gated on Android mode; in other modes
			// the call is ignored or returns an empty or false result.
			if (this.transferMode == JRK.Android)
			{
				this.packageManager.FB((pksPath != null) ? pksPath.ToString() : null, (md5 != null) ? md5.ToString() : string.Empty);
			}
		}

		public void TB()
		{
			if (this.transferMode == JRK.Android)
			{
				this.packageManager.GB();
			}
		}

		public void QB(NSDictionary registerInfo)
		{
			if (this.transferMode == JRK.Android)
			{
				this.packageManager.GB(registerInfo);
			}
		}

		public void RB(NSDictionary updateInfo)
		{
			if (this.transferMode == JRK.Android)
			{
				this.packageManager.HB(updateInfo);
			}
		}

		public void SB(NSDictionary appUpdateInfo)
		{
			if (this.transferMode == JRK.Android)
			{
				this.packageManager.IB(appUpdateInfo);
			}
		}

		public void TB(NSDictionary upgrade2OSInfo)
		{
			if (this.transferMode == JRK.Android)
			{
				this.packageManager.JB(upgrade2OSInfo);
			}
		}

		public void UB(NSDictionary forceUpdateInfo)
		{
			if (this.transferMode == JRK.Android)
			{
				this.ClearContents(true);
				this.packageManager.KB(forceUpdateInfo);
				this.UpdateTransferButton();
			}
		}

		public NSArray oh()
		{
			if (this.transferMode == JRK.Android)
			{
				return this.packageManager.FB();
			}
			// Returns an empty array instead of null so the caller can always enumerate the
			// result.
			return new NSArray();
		}

		public bool oi()
		{
			if (this.transferMode == JRK.Android)
			{
				return this.packageManager.od();
			}
			return false;
		}

		public void UB()
		{
			if (this.transferMode == JRK.Android)
			{
				this.packageManager.HB();
			}
		}

		public void KB(JRI sender, MRK messageType)
		{
			// These callbacks may come from a worker thread, so view updates are posted to the
			// main thread without waiting.
			this.BeginInvokeOnMainThread(() => this.view.CC(messageType));
		}

		public void MB(JRI sender, long value, long maxValue)
		{
			this.BeginInvokeOnMainThread(() => this.view.ZB((int)value, (int)maxValue));
		}

		public void LB(JRI sender, NRK messageType)
		{
			this.BeginInvokeOnMainThread(() => this.view.AC(messageType));
		}

		public void NB(JRI sender, ORK fileMessageType, NSArray pathList)
		{
			this.BeginInvokeOnMainThread(() => this.view.LC(fileMessageType, pathList));
		}

		public void OB(JRI sender, bool success)
		{
			this.BeginInvokeOnMainThread(() => this.view.TB(success));
		}

		public void PB(NSString password)
		{
			if (this.transferMode == JRK.Android)
			{
				this.packageManager.FB((password != null) ? password.ToString() : string.Empty);
				this.UpdateTransferButton();
			}
			else if (this.transferMode == JRK.IOS || this.transferMode == JRK.IOS_ForDetect)
			{
				// For iOS a null password is ignored; otherwise the processed password is stored
				// as OC on the backup found for sourceSlot.BB, and the contents are rebuilt with a
				// forced show.
				if (password != null)
				{
					string text = ABL.I(ZXI.I(password));
					ZAL backup = CYI.I(this.sourceSlot.BB);
					backup.OC = text;
					this.ClearContents(true);
					this.ShowContents(true);
					this.UpdateTransferButton();
				}
			}
		}

		public void PB(string packagePath, string softName, string iconUrl)
		{
			this.packageManager.GB(packagePath, softName, iconUrl);
		}

		public void VB()
		{
			this.packageManager.IB();
		}

		public void WB()
		{
			LMH device = this.destinationSlot.BB;
			// Only a LockDown device that is disconnected gets a new DeviceConnector request; each
			// slot is checked on its own, destination first.
			if (device != null && device.AC.ED == ZYD.LockDown && device.AC.FD == AZD.Disconnected)
			{
				device.AC.ZB(GZD.DeviceConnector, null, VVI.I).FE();
			}
			device = this.sourceSlot.BB;
			if (device != null && device.AC.ED == ZYD.LockDown && device.AC.FD == AZD.Disconnected)
			{
				device.AC.ZB(GZD.DeviceConnector, null, VVI.I).FE();
			}
		}

		public void XB()
		{
			// The destination panel's LB runs when its q is true; otherwise the source panel's LB
			// runs.
			if (this.destinationPanel.q)
			{
				this.destinationPanel.LB();
			}
			else
			{
				this.sourcePanel.LB();
			}
		}

		public void PB(NSDictionary messageInfo, XQK contentMode)
		{
			// The "Value" key matches the dictionaries built by ol(), so the entry the user picked
			// is found again by comparing its value with each device's AC.ZD.WC.
			LMH[] devices = PHE.I.I();
			int num = 0;
			while (num < devices.Length)
			{
				LMH lMH = devices[num];
				NSString key = new NSString("Value");
				if (IWI.I(lMH.AC.ZD.WC, messageInfo.ObjectForKey(key).ToString()))
				{
					// Picking a source is honored only in IOS, IOS_ForDetect and WPIOS modes;
					// picking a destination only in IOS and Android modes; any other pairing just
					// logs.
					if (contentMode == XQK.Source)
					{
						if (this.transferMode == JRK.IOS || this.transferMode == JRK.IOS_ForDetect)
						{
							this.ClearContents(false);
							if (this.transferMode == JRK.IOS_ForDetect)
							{
								// In IOS_ForDetect the destination is always derived from the
								// picked source by FMB.I, so both slots change together.
								this.destinationSlot.BB = FMB.I(lMH);
							}
							this.sourceSlot.BB = lMH;
							this.ShowContents(false);
							this.OnDevicesChanged(this.destinationSlot.BB, this.sourceSlot.BB);
						}
						else if (this.transferMode == JRK.WPIOS)
						{
							this.ClearContents(false);
							this.sourceSlot.BB = lMH;
							this.ShowContents(false);
							this.OnDevicesChanged(this.destinationSlot.BB, this.sourceSlot.BB);
						}
						else
						{
							Console.WriteLine("This Situation Should Not Appear 1.");
						}
					}
					else if (this.transferMode == JRK.IOS || this.transferMode == JRK.Android)
					{
						this.destinationSlot.BB = lMH;
						this.ShowContents(false);
						this.OnDevicesChanged(lMH, this.sourceSlot.BB);
					}
					else
					{
						Console.WriteLine("This Situation Should Not Appear 2.");
					}
				}
				num++;
			}
		}

		public NSArray ol()
		{
			// Returns null in Nop mode; otherwise every device except LockDown ones, WinPhone ones
			// in WPIOS mode, and whichever slot device the mode reserves, each as a Text/Value
			// dictionary.
			if (this.transferMode != JRK.Nop)
			{
				LMH[] devices = PHE.I.I();
				NSMutableArray nSMutableArray = new NSMutableArray();
				for (int i = 0; i < devices.Length; i++)
				{
					LMH lMH = devices[i];
					if (lMH.NC.DR == UFE.LockDown)
					{
						continue;
					}
					if (this.transferMode == JRK.WPIOS && lMH.NC.DR == UFE.WinPhone)
					{
						continue;
					}
					// IOS mode hides both slot devices; IOS_ForDetect and WPIOS hide only the
					// source; Android hides only the destination.
					if (this.transferMode == JRK.IOS)
					{
						if (this.sourceSlot.BB == lMH)
						{
							continue;
						}
						if (this.destinationSlot.BB == lMH)
						{
							continue;
						}
					}
					else if (this.transferMode == JRK.IOS_ForDetect || this.transferMode == JRK.WPIOS)
					{
						if (this.sourceSlot.BB == lMH)
						{
							continue;
						}
					}
					else if (this.transferMode == JRK.Android)
					{
						if (this.destinationSlot.BB == lMH)
						{
							continue;
						}
					}
					object[] objects = new object[]
					{
						lMH.NC.DisplayName,
						lMH.AC.ZD.WC
					};
					object[] keys = new object[] { "Text", "Value" };
					nSMutableArray.Add(NSDictionary.FromObjectsAndKeys(objects, keys));
				}
				return nSMutableArray;
			}
			return null;
		}

		public void QB(NSString password)
		{
			this.packageManager.HB(ZXI.I(password));
		}

		public void VB(NSDictionary options)
		{
			this.packageManager.LB(options);
			this.UpdateTransferButton();
		}

		public void PB(NSArray paths)
		{
			this.packageManager.GB(paths);
		}

		private void OnLockDownDeviceAdded(DGE item)
		{
			// The check is queued to a worker thread; it prompts only in IOS mode, when not
			// suppressed and not already prompted.
			if (item != null && ((TFE)item).DR == UFE.LockDown)
			{
				ThreadPool.QueueUserWorkItem(new WaitCallback(this.CheckLockDownDevices));
			}
		}

		private void OnLockDownDeviceRemoved(DGE item)
		{
			// The prompt flag is cleared only when no other LockDown device remains, so removing
			// one of two LockDown devices does not re-arm it.
			if (item != null && ((TFE)item).DR == UFE.LockDown && !this.HasOtherLockDownDevice(item))
			{
				this.lockDownPrompted = false;
			}
		}

		private void CheckLockDownDevices(object state)
		{
			// HasOtherLockDownDevice is given YXI.I as the entry to skip, so any other LockDown
			// entry in IHE.I triggers the prompt.
			if (this.transferMode == JRK.IOS && !this.lockDownPromptSuppressed && !this.lockDownPrompted && this.HasOtherLockDownDevice(YXI.I))
			{
				this.lockDownPrompted = true;
				if (this.view != null)
				{
					this.view.DD();
				}
			}
		}

		private bool HasOtherLockDownDevice(DGE excluded)
		{
			bool result = false;
			// Returns true on the first entry other than excluded whose DR is LockDown; an empty
			// IHE.I gives false.
			foreach (DGE dGE in IHE.I)
			{
				if (dGE != excluded)
				{
					if (((TFE)dGE).DR == UFE.LockDown)
					{
						result = true;
						break;
					}
				}
			}
			return result;
		}

		private void OnDeviceAdded(LMH arg)
		{
			Console.WriteLine("> Source Device Added" + arg.NC.SerialNumber);
			// Devices already in a slot are skipped, and HandleDeviceAdded repeats the check
			// because the slots may change before the worker runs.
			if (arg != this.destinationSlot.BB && arg != this.sourceSlot.BB)
			{
				ThreadPool.QueueUserWorkItem(new WaitCallback(this.HandleDeviceAdded), arg);
			}
		}

		private void OnDeviceRemoved(LMH arg)
		{
			Console.WriteLine("> Dest Device Added");
			ThreadPool.QueueUserWorkItem(new WaitCallback(this.HandleDeviceRemoved), arg);
		}

		// One arrival at a time, so two devices that come together do not both take the same
		// empty slot.
		[MethodImpl(MethodImplOptions.Synchronized)]
		private void HandleDeviceAdded(object state)
		{
			LMH lMH = (LMH)state;
			// A LockDown device only raises the view prompt; it is never placed in a slot and
			// skips the recount below.
			if (lMH.NC.DR == UFE.LockDown)
			{
				if (this.view != null)
				{
					this.view.DD();
				}
			}
			else if (lMH != this.destinationSlot.BB && lMH != this.sourceSlot.BB)
			{
				try
				{
					Console.WriteLine("> Device Added (Deliver to Method OnInternalDeviceDiscovered):" + lMH.NC.SerialNumber);
					// IOS mode fills the destination first and the source second; a third device
					// fills neither.
					if (this.transferMode == JRK.IOS)
					{
						if (this.destinationSlot.BB == null)
						{
							this.destinationSlot.BB = lMH;
						}
						else if (this.sourceSlot.BB == null)
						{
							this.sourceSlot.BB = lMH;
						}
					}
					else if (this.transferMode == JRK.IOS_ForDetect)
					{
						if (this.sourceSlot.BB == null)
						{
							this.sourceSlot.BB = lMH;
							this.destinationSlot.BB = FMB.I(lMH);
						}
					}
					else if (this.transferMode == JRK.Android)
					{
						if (this.destinationSlot.BB == null)
						{
							this.destinationSlot.BB = lMH;
						}
					}
					else if (this.transferMode == JRK.WPIOS)
					{
						if (lMH.NC.DR != UFE.WinPhone)
						{
							// While a wipe session is active in WPIOS mode, a new iOS device
							// replaces the source only when its AC.ZD.GU equals the source's,
							// compared in lower case, and that case restarts the wipe with this
							// device; any non-WinPhone arrival returns here without recounting.
							if (this.wipeSession != null && this.wipeSession.ov())
							{
								if (this.sourceSlot.BB != null && lMH.NC.DR == UFE.iOS)
								{
									WHH.I(lMH);
									((QJK)lMH.NC).KB(null, VVI.I).FE();
									if (IWI.I(lMH.AC.ZD.GU.ToLower(), this.sourceSlot.BB.AC.ZD.GU.ToLower()))
									{
										this.sourceSlot.BB = lMH;
										this.wipeSession.I(lMH, this.view, ZALRELIN.Device.WipeLevel.All);
										this.wipeSession.AB(this, EventArgs.Empty);
									}
								}
								return;
							}
							if (this.sourceSlot.BB == null)
							{
								this.sourceSlot.BB = lMH;
							}
						}
					}
					// Worked count: 4 devices with 1 LockDown gives 3; in WPIOS mode with 1
					// WinPhone also present, the view receives 2 and DB(true).
					this.effectiveDeviceCount = PHE.I.Count;
					foreach (LMH lMH2 in PHE.I)
					{
						if (lMH2.NC.DR == UFE.LockDown)
						{
							this.effectiveDeviceCount--;
							Console.WriteLine("> Device Added (Deliver to Method OnInternalDeviceDiscovered): The Target Device Is Only LockDown, Therefore Decreasing the Effective Device Count.");
						}
					}
					Console.WriteLine("> Device Added (Deliver to Method OnInternalDeviceDiscovered): Effective Device Count is {0}.", this.effectiveDeviceCount);
					if (this.view != null)
					{
						if (this.transferMode == JRK.WPIOS)
						{
							foreach (LMH lMH3 in PHE.I)
							{
								if (lMH3.NC.DR == UFE.WinPhone)
								{
									this.effectiveDeviceCount--;
									Console.WriteLine("> Device Added (Deliver to Method OnInternalDeviceDiscovered): The Target Device Is WPIOS and BackedUp, Therefore Decreasing the Effective Device Count.");
								}
							}
						}
						this.view.EB(this.effectiveDeviceCount);
						this.view.DB(this.effectiveDeviceCount > 0);
					}
				}
				catch (Exception)
				{
				}
			}
		}

		private void HandleDeviceRemoved(object state)
		{
			LMH lMH = (LMH)state;
			Console.WriteLine("> Device Removed (Deliver to Method OnInternalDeviceRemoved).");
			try
			{
				if (this.sourceSlot != null)
				{
					if (this.sourceSlot.BB != null)
					{
						// While an active wipe session runs on an iOS source, a removal is ignored
						// entirely, so the source is not dropped when the device reconnects during
						// the wipe.
						if (this.sourceSlot.BB.NC.DR == UFE.iOS && this.wipeSession != null && this.wipeSession.ov())
						{
							return;
						}
					}
				}
			}
			catch
			{
			}
			try
			{
				// Only the slot that held the removed device is cleared; clearing the destination
				// also clears the apps-and-docs choice in the view.
				if (this.sourceSlot.BB == lMH)
				{
					this.sourceSlot.BB = BWI.I;
					this.contentSelector.I = BWI.I;
				}
				else if (this.destinationSlot.BB == lMH)
				{
					this.destinationSlot.BB = BWI.I;
					this.contentSelector.Z = BWI.I;
					this.includeAppsAndDocs = false;
					this.view.CB(false);
				}
				this.effectiveDeviceCount = PHE.I.Count;
				// AC() recounts and may refill the emptied slot from the devices still present,
				// before the count is sent to the view.
				this.AC();
				if (this.wipeSession != null)
				{
					this.wipeSession.Z();
				}
				Console.WriteLine("> Device Removed (Deliver to Method OnInternalDeviceRemoved): Effective Device Count is {0}.", this.effectiveDeviceCount);
				if (this.view != null)
				{
					this.view.EB(this.effectiveDeviceCount);
					this.view.DB(this.effectiveDeviceCount > 0);
				}
			}
			catch (Exception)
			{
			}
		}

		private void OnDevicesChanged(LMH removedDevice, LMH addedDevice)
		{
		}

		public void AC()
		{
			LMH[] devices = PHE.I.I();
			List<LMH> list = new List<LMH>();
			// LockDown devices are left out of the candidates, and each one makes the view prompt
			// again.
			for (int i = 0; i < devices.Length; i++)
			{
				LMH lMH = devices[i];
				if (lMH.NC.DR != UFE.LockDown)
				{
					list.Add(lMH);
				}
				else if (this.view != null)
				{
					this.view.DD();
				}
			}
			LMH[] array2 = list.ToArray();
			// More than two usable candidates marks a multi-device situation, which IOS mode logs
			// for each device it cannot place.
			bool flag = array2.Length > 2;
			this.effectiveDeviceCount = PHE.I.Count;
			foreach (LMH lMH2 in PHE.I)
			{
				if (lMH2.NC.DR == UFE.LockDown)
				{
					this.effectiveDeviceCount--;
					Console.WriteLine("> Device Added (Deliver to Method OnInternalDeviceDiscovered): The Target Device Is Only LockDown, Therefore Decreasing the Effective Device Count.");
				}
			}
			if (this.view != null)
			{
				this.view.EB(this.effectiveDeviceCount);
				this.view.DB(this.effectiveDeviceCount > 0);
			}
			for (int i = 0; i < array2.Length; i++)
			{
				LMH lMH3 = array2[i];
				if (this.transferMode == JRK.IOS)
				{
					if (lMH3.NC.DR != UFE.NotPaired)
					{
						// In IOS mode a candidate goes to the destination only when
						// destinationSlot.AB is the default, the destination is empty, the device
						// is not the source, and it is not a BackedUp device arriving while the
						// source is empty; otherwise it may fill the source under the matching
						// rules.
						if (this.destinationSlot.AB == default(ZQI))
						{
							bool isBackup = this.sourceSlot.BB == null && lMH3.NC.DR == UFE.BackedUp;
							if (!isBackup && this.sourceSlot.BB != lMH3 && this.destinationSlot.BB == null)
							{
								this.destinationSlot.BB = lMH3;
								continue;
							}
						}
						if (this.sourceSlot.AB == default(ZQI) && this.destinationSlot.BB != lMH3 && this.sourceSlot.BB == null)
						{
							this.sourceSlot.BB = lMH3;
							continue;
						}
						if (flag)
						{
							GUI.Z("Getting Multiple Devices Connected.", lMH3.NC.Manufacturer + " " + lMH3.NC.Model);
						}
					}
				}
				else if (this.transferMode == JRK.IOS_ForDetect)
				{
					// IOS_ForDetect places only the first candidate, derives the destination from
					// it with FMB.I, sets destinationSlot.AB to ZQI.AB, and stops scanning.
					if (this.sourceSlot.AB == default(ZQI) && this.sourceSlot.BB == null)
					{
						this.sourceSlot.BB = lMH3;
						this.OnDevicesChanged(this.destinationSlot.BB, this.sourceSlot.BB);
						if (this.sourceSlot.BB != null)
						{
							this.destinationSlot.BB = FMB.I(this.sourceSlot.BB);
							this.destinationSlot.AB = ZQI.AB;
						}
						break;
					}
				}
				else if (this.transferMode == JRK.Android)
				{
					// Android mode fills only the destination and stops after the first candidate.
					if (this.destinationSlot.AB == default(ZQI) && this.destinationSlot.BB == null)
					{
						this.destinationSlot.BB = lMH3;
						this.OnDevicesChanged(lMH3, this.sourceSlot.BB);
						break;
					}
				}
				else if (this.transferMode == JRK.WPIOS)
				{
					if (lMH3.NC.DR != UFE.WinPhone)
					{
						// In WPIOS mode a non-WinPhone candidate first causes pendingDevice to be
						// moved into the source; only without one does the candidate itself fill
						// an empty source.
						if (this.pendingDevice != null)
						{
							this.sourceSlot.BB = this.pendingDevice;
							this.pendingDevice = BWI.I;
							break;
						}
						if (this.sourceSlot.AB == default(ZQI) && this.sourceSlot.BB == null)
						{
							this.sourceSlot.BB = lMH3;
							this.OnDevicesChanged(this.destinationSlot.BB, this.sourceSlot.BB);
							break;
						}
					}
				}
			}
		}

		private void ShowContents(bool isForceShow)
		{
			// A device recorded by OnConnectionRequested forces one full show and is then removed,
			// so the force applies once per connection request.
			if (this.forceShowDevices.Contains(this.sourceSlot.BB))
			{
				isForceShow = true;
				this.forceShowDevices.Remove(this.sourceSlot.BB);
			}
			if (this.contentSelector != null)
			{
				this.contentSelector.I = this.sourceSlot.BB;
				this.contentSelector.Z = this.destinationSlot.BB;
				this.contentSelector.FB(this.destinationSlot.BB, isForceShow);
			}
		}

		private void RefreshDestinationSelection(bool isSelect)
		{
			if (this.contentSelector != null)
			{
				this.contentSelector.JB(this.destinationSlot.BB, isSelect);
			}
		}

		private void ClearContents(bool clear)
		{
			if (this.contentSelector != null)
			{
				// The selector is pointed at the current slots only for the duration of EB, then
				// reset to BWI.I on both sides.
				this.contentSelector.I = this.sourceSlot.BB;
				this.contentSelector.Z = this.destinationSlot.BB;
				this.contentSelector.EB(clear);
				this.contentSelector.I = BWI.I;
				this.contentSelector.Z = BWI.I;
				OUK.I("QSI::CancelMediaTransfer", NUK.LoggingMask);
			}
		}

		private void UpdateTransferButton()
		{
			bool flag;
			// The button is enabled only when contentSelector.AB is true, both slots' AB are
			// ZQI.AB or ZQI.CB, and contentSelector.BB is true; any other combination disables it.
			if (this.contentSelector.AB)
			{
				if (this.sourceSlot.AB == ZQI.AB || this.sourceSlot.AB == ZQI.CB)
				{
					flag = (this.destinationSlot.AB == ZQI.AB || this.destinationSlot.AB == ZQI.CB);
				}
				else
				{
					flag = false;
				}
			}
			else
			{
				flag = false;
			}
			bool flag2 = flag;
			if (flag2)
			{
				bool hasSelection = this.contentSelector.BB;
				flag2 &= hasSelection;
			}
			if (this.view != null)
			{
				this.view.LB(flag2);
			}
		}

		private void OnSourceDeviceChanged(object sender, EventArgs e)
		{
			if (this.sourceSlot.BB == null)
			{
				this.ClearContents(false);
			}
		}

		private void OnSourceDeviceLoaded(object sender, EventArgs e)
		{
			// The refresh runs synchronously on the main thread; in WPIOS mode the button is then
			// enabled and a KB call is started on the source's YB with OnSourceSyncProgress as its
			// callback.
			this.InvokeOnMainThread(new NSAction(this.RefreshSourceLoaded));
			if (this.transferMode == JRK.WPIOS && this.sourceSlot.BB != null)
			{
				this.OnDevicesChanged(this.destinationSlot.BB, this.sourceSlot.BB);
				this.view.LB(true);
				((QJK)this.sourceSlot.BB.YB).KB(new BKK(this.OnSourceSyncProgress), VVI.I);
			}
		}

		private void OnSourceSyncProgress(object sender, CKK progress)
		{
			try
			{
				if (this.transferMode == JRK.WPIOS && this.sourceSlot.BB != null)
				{
					EPH content = this.sourceSlot.BB.YB;
					// The progress value starts from XO.I; an Android source whose version has
					// Major at most 4 and Minor below 4 (for example 4.3) also adds YO.I when YO
					// is present.
					long num = content.XO.I;
					if (this.sourceSlot.BB.NC.DR == UFE.Android && this.sourceSlot.BB.NC.CR.Major <= 4 && this.sourceSlot.BB.NC.CR.Minor < 4)
					{
						num += ((content.YO != null) ? content.YO.I : 0L);
					}
					this.view.KB(XQK.Source, num);
				}
			}
			catch (Exception)
			{
			}
		}

		private void OnSourceDeviceUnloaded(object sender, EventArgs e)
		{
			this.BeginInvokeOnMainThread(new NSAction(this.RefreshSourceUnloaded));
			if (this.transferMode == JRK.WPIOS && this.sourceSlot.BB != null)
			{
				this.view.LB(false);
			}
		}

		private void OnDestinationDeviceLoaded(object sender, EventArgs e)
		{
			Console.WriteLine("> Dest Device Disconnected.");
			this.InvokeOnMainThread(new NSAction(this.RefreshDestinationLoaded));
		}

		private void OnDestinationDeviceUnloaded(object sender, EventArgs e)
		{
			this.InvokeOnMainThread(new NSAction(this.RefreshDestinationUnloaded));
			// In IOS_ForDetect the destination is not left empty: it is derived again from the
			// source when one exists, or reset to BWI.I when not.
			if (this.transferMode == JRK.IOS_ForDetect)
			{
				if (this.sourceSlot.BB != null)
				{
					this.destinationSlot.BB = FMB.I(this.sourceSlot.BB);
					return;
				}
				this.destinationSlot.BB = BWI.I;
			}
		}

		private void OnDestinationDeviceChanged(object sender, EventArgs e)
		{
			this.InvokeOnMainThread(new NSAction(this.RefreshDestinationChanged));
		}

		private void OnSelectionChanged(object sender, EventArgs e)
		{
			this.InvokeOnMainThread(new NSAction(this.RefreshSelection));
		}

		private void SwapDevices(object state)
		{
			Console.WriteLine("Refresh Devices");
			// The two slot objects are exchanged first; their handlers are then moved, so the
			// object now acting as source raises the source handlers and the other raises the
			// destination handlers.
			YQI oldSource = this.sourceSlot;
			YQI oldDestination = this.destinationSlot;
			this.sourceSlot = oldDestination;
			this.destinationSlot = oldSource;
			oldSource.CB -= new EventHandler(this.OnSourceDeviceChanged);
			oldSource.DB -= new EventHandler(this.OnSourceDeviceLoaded);
			oldSource.EB -= new EventHandler(this.OnSourceDeviceUnloaded);
			this.sourceSlot.CB += new EventHandler(this.OnSourceDeviceChanged);
			this.sourceSlot.DB += new EventHandler(this.OnSourceDeviceLoaded);
			this.sourceSlot.EB += new EventHandler(this.OnSourceDeviceUnloaded);
			oldDestination.CB -= new EventHandler(this.OnDestinationDeviceChanged);
			oldDestination.DB -= new EventHandler(this.OnDestinationDeviceLoaded);
			oldDestination.EB -= new EventHandler(this.OnDestinationDeviceUnloaded);
			this.destinationSlot.CB += new EventHandler(this.OnDestinationDeviceChanged);
			this.destinationSlot.DB += new EventHandler(this.OnDestinationDeviceLoaded);
			this.destinationSlot.EB += new EventHandler(this.OnDestinationDeviceUnloaded);
			// The panels found for the swapped slots are given the source and destination states
			// again and refreshed.
			UQI uQI = VXI.I(this.sourceSlot);
			UQI uQI2 = VXI.I(this.destinationSlot);
			uQI.l = MQI.I;
			uQI2.l = MQI.Z;
			uQI.GB();
			uQI2.GB();
			// The contents are cleared before they are shown so nothing from the old orientation
			// survives; the apps-and-docs choice is reset because the destination has changed.
			this.ClearContents(false);
			this.ShowContents(false);
			this.UpdateTransferButton();
			this.includeAppsAndDocs = false;
			this.view.CB(this.includeAppsAndDocs);
		}

		public void SB(bool isForceShow)
		{
			bool flag = false;
			if (isForceShow)
			{
				// The list holds one entry for each flag set on the selection; if it is not empty,
				// the user must confirm in a sheet, and only a result of 1 turns the option on.
				NSArray nSArray = this.GetUnsupportedCategories();
				if (nSArray.Count > 0U)
				{
					string name = this.destinationSlot.BB.NC.DisplayName;
					NSAlert alert = this.view.MB(nSArray, name);
					int num = alert.RunSheetModal(this.view.ConnectWindow);
					if (num == 1)
					{
						flag = true;
					}
				}
				else
				{
					// With nothing to warn about, the option simply follows isForceShow; when
					// isForceShow is false it is always switched off.
					flag = isForceShow;
				}
			}
			this.includeAppsAndDocs = flag;
			this.view.CB(flag);
		}

		public void WB(object sender, EventArgs e)
		{
			// The swap refreshes the panels, the selector and the view, so it is queued to the
			// main thread, passing VVI.I as the unused state.
			this.BeginInvokeOnMainThread(() => this.SwapDevices(VVI.I));
		}

		public void PB(MQI oldState)
		{
			// MQI.Z selects the destination slot's panel; every other state selects the source
			// slot's panel.
			if (oldState == MQI.Z)
			{
				UQI uQI = VXI.I(this.destinationSlot);
				uQI.MB();
			}
			else
			{
				UQI uQI2 = VXI.I(this.sourceSlot);
				uQI2.MB();
			}
		}

		public void QB(MQI newState)
		{
			if (newState == MQI.Z)
			{
				UQI uQI = VXI.I(this.destinationSlot);
				uQI.PB();
			}
			else
			{
				UQI uQI2 = VXI.I(this.sourceSlot);
				uQI2.PB();
			}
		}

		public void PB(YQK contentType, bool isSelect)
		{
			// Category toggles are ignored until a source device is present.
			if (this.sourceSlot == null)
				return;
			if (this.sourceSlot.BB == null)
				return;
			this.contentSelector.IB(contentType, isSelect);
			this.UpdateTransferButton();
		}

		public FRK PB(XQK transferMode)
		{
			// Returns FRK.None when the chosen slot is empty, has no NC, or holds a device that is
			// neither iOS nor Android.
			FRK result = FRK.None;
			if (transferMode == XQK.Destination && this.destinationSlot.BB != null && this.destinationSlot.BB.NC != null)
			{
				if (this.destinationSlot.BB.NC.DR == UFE.iOS)
				{
					result = FRK.iOS;
				}
				else if (this.destinationSlot.BB.NC.DR == UFE.Android)
				{
					result = FRK.Android;
				}
			}
			else if (transferMode == XQK.Source && this.sourceSlot.BB != null && this.sourceSlot.BB.NC != null)
			{
				if (this.sourceSlot.BB.NC.DR == UFE.iOS)
				{
					result = FRK.iOS;
				}
				else if (this.sourceSlot.BB.NC.DR == UFE.Android)
				{
					result = FRK.Android;
				}
			}
			return result;
		}

		public void EC()
		{
			if (this.sourceSlot.BB != null)
			{
				this.ShowContents(true);
			}
		}

		private WQI GetSelection(bool left)
		{
			WQI wQI = this.contentSelector.HB();
			// The left side never includes apps and documents; the right side uses the current
			// user choice.
			wQI.GB = (left ? false : this.includeAppsAndDocs);
			return wQI;
		}

		private int ConfirmDevices()
		{
			string currentDeviceName = string.Empty;
			string name = string.Empty;
			if (this.sourceSlot.BB != null)
			{
				currentDeviceName = this.sourceSlot.BB.NC.DisplayName;
			}
			if (this.destinationSlot.BB != null)
			{
				name = this.destinationSlot.BB.NC.DisplayName;
			}
			// Returns the sheet's raw modal result; an empty slot shows an empty name.
			NSAlert alert = this.view.RB(currentDeviceName, name);
			return alert.RunSheetModal(this.view.ConnectWindow);
		}

		private void RecordDestinationDevice(bool remove)
		{
			// Each destination IMEI is kept in a tally of "IMEI:count|" entries, e.g. "A:2|B:1|"
			// with destination B becomes "A:2|B:2|", and a new IMEI C appends "C:1|"; a
			// destination without an IMEI is not recorded.
			if (this.transferMode != JRK.IOS_ForDetect && remove)
			{
				LMH lB = this.destinationSlot.BB;
				if (string.IsNullOrEmpty(lB.NC.IMEI))
				{
					return;
				}
				string text = KUI.Z();
				if (string.IsNullOrEmpty(text))
				{
					// Nothing is stored yet, so the tally starts with this device at a count of
					// one.
					KUI.I(lB.NC.IMEI + ":1|");
				}
				else
				{
					string[] array = text.Split(new char[]
					{
						'|'
					});
					StringBuilder stringBuilder = new StringBuilder();
					bool flag = false;
					string[] array2 = array;
					for (int i = 0; i < array2.Length; i++)
					{
						string text2 = array2[i];
						if (!string.IsNullOrEmpty(text2))
						{
							string[] array3 = text2.Split(new char[]
							{
								':'
							});
							if (IWI.I(array3[0], lB.NC.IMEI))
							{
								// The entry is expected as "id:count"; the count is parsed and
								// incremented, and other entries are copied unchanged.
								int num = int.Parse(array3[1]);
								num++;
								stringBuilder.Append(array3[0] + ":" + num + "|");
								flag = true;
							}
							else
							{
								stringBuilder.Append(array3[0] + ":" + array3[1] + "|");
							}
						}
					}
					if (!flag)
					{
						stringBuilder.Append(lB.NC.IMEI + ":1|");
					}
					KUI.I(stringBuilder.ToString());
				}
			}
		}

		public void PB(object sender, EventArgs e, int scanType)
		{
			FVI appDelegate = (FVI)NSApplication.SharedApplication.Delegate;
			bool flag = appDelegate.I();
			if (flag)
			{
				if (this.wipeSession != null)
				{
					this.wipeSession.I();
				}
				this.wipeSession = new YSI();
				this.wipeSession.er = scanType;
				this.wipeSession.I(this.sourceSlot.BB, this.view, ZALRELIN.Device.WipeLevel.All);
				this.wipeSession.CB();
			}
		}

		public void XB(object sender, EventArgs e)
		{
			FVI appDelegate = (FVI)NSApplication.SharedApplication.Delegate;
			bool flag = appDelegate.I();
			if (flag && this.wipeSession != null)
			{
				this.wipeSession.Z(this, EventArgs.Empty);
			}
		}

		public void YB(object sender, EventArgs e)
		{
			this.wipeSession.BB();
		}

		public int om()
		{
			int num = 0;
			num = this.view.FD();
			string text = KUI.Z();
			// A limit is applied only to a source IMEI that is not yet in the stored tally: e.g. a
			// limit of 3 with "A:1|B:2|C:1|" and a new IMEI D shows DevicesReachedMaxNum and
			// returns 1; otherwise it returns 0.
			if (!string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(this.sourceSlot.BB.NC.IMEI) && !text.Contains(this.sourceSlot.BB.NC.IMEI))
			{
				string[] array = text.Split(new char[]
				{
					'|'
				}, StringSplitOptions.RemoveEmptyEntries);
				if (array.Length >= num)
				{
					this.view.QB(ERK.DevicesReachedMaxNum, num.ToString());
					return 1;
				}
				return 0;
			}
			return 0;
		}

		private void OnConnectionRequested(object sender, FZD e)
		{
			// Only DeviceConnector requests that were not canceled are recorded, and each device
			// is recorded once.
			if (e.I == GZD.DeviceConnector && !e.Cancel && !this.forceShowDevices.Contains((LMH)sender))
			{
				this.forceShowDevices.Add((LMH)sender);
			}
		}

		public void FC()
		{
			if (this.transferTask != null)
			{
				// A confirmation is shown only while the task's CB is LTI.Z; the cancel goes ahead
				// only on result 1, and only if CB has not changed to LTI.AB while the dialog was
				// open; in every other case the view returns to Back.
				if (this.transferTask.CB == LTI.Z)
				{
					this.view.AD(CRK.Canceling);
					NSAlert nSAlert = this.view.PB(ERK.CancelTransferring);
					int num = nSAlert.RunModal();
					if (num == 1)
					{
						if (this.transferTask.CB != LTI.AB)
						{
							this.view.AD(CRK.Canceled);
							this.transferTask.LB();
							this.transferTask = SXI.I;
							return;
						}
					}
					this.view.AD(CRK.Back);
					return;
				}
			}
			// With no running task the transfer window simply closes.
			this.view.TransferWindow.Close();
		}

		public void PB(NSWindow parentWindow)
		{
			// RunModalForWindow blocks until the modal session ends; modalWindow is closed
			// afterwards only if the app delegate's I() returns true.
			NSApplication.SharedApplication.RunModalForWindow(parentWindow);
			FVI appDelegate = (FVI)NSApplication.SharedApplication.Delegate;
			if (this.modalWindow != null && appDelegate.I())
			{
				this.modalWindow.Close();
			}
		}

		private void ShowRecommendation(MTI recommendation)
		{
			// The default value means no recommendation; an unknown value finds no window and does
			// nothing.
			if (recommendation == default(MTI))
			{
				return;
			}
			NSWindow nSWindow = null;
			if (recommendation == MTI.Z)
			{
				nSWindow = this.view.AndroidRecommendationWindow;
			}
			else if (recommendation == MTI.AB)
			{
				nSWindow = this.view.iOSRecommendationWindow;
			}
			if (nSWindow != null)
			{
				MUI.I().DocWindow = this.view.ConnectWindow;
				MUI.I().I(nSWindow);
			}
		}

		public void PB(DateTime dt, string source, string[] texts)
		{
			// Fewer than three texts logs nothing; an age under one day picks texts[0], one or two
			// days picks texts[1], three or more picks texts[2], e.g. two days gives texts[1].
			if (texts.Length < 3)
			{
				return;
			}
			string text = string.Empty;
			int days = (DateTime.Now - dt).Days;
			if (days < 1)
			{
				text = texts[0];
			}
			else if (days >= 1 && days < 3)
			{
				text = texts[1];
			}
			else
			{
				text = texts[2];
			}
			if (!string.IsNullOrEmpty(text))
			{
				GUI.BB(source, text);
			}
		}

		private void LogUsbConnection(LMH device, bool isSource)
		{
			string text = string.Empty;
			string text2 = string.Empty;
			// Nothing is logged for a device that is neither Android nor iOS, because the event
			// text stays empty.
			if (isSource)
			{
				text2 = "SRC_USB";
				if (device.NC.DR == UFE.Android)
				{
					text = "Android_USB";
				}
				else if (device.NC.DR == UFE.iOS)
				{
					text = "iOS_USB";
				}
			}
			else
			{
				text2 = "DST_USB";
				if (device.NC.DR == UFE.Android)
				{
					text = "Android_USB_DST";
				}
				else if (device.NC.DR == UFE.iOS)
				{
					text = "iOS_USB_DST";
				}
			}
			if (!string.IsNullOrEmpty(text2))
			{
				if (!string.IsNullOrEmpty(text))
				{
					GUI.BB(text2, text);
				}
			}
		}

		private void LogTransferStart()
		{
			LMH lB = this.sourceSlot.BB;
			LMH lB2 = this.destinationSlot.BB;
			if (lB != null && lB2 != null)
			{
				string sourceType = lB.NC.DR.ToString();
				string destinationType = lB2.NC.DR.ToString();
				GUI.BB("Category", String.Format("{0} >> {1}", sourceType, destinationType));
				string displayName = lB.NC.DisplayName;
				string displayName2 = lB2.NC.DisplayName;
				string name = String.Format("From {0} to {1}, {2}", displayName, displayName2, (!this.includeAppsAndDocs ? "Not AppsSalsAndDocs" : "AppsSalsAndDocs"));
				GUI.Z("NUK.LoggingCategory.AppsSalsAndDocsSelection", name);
				// Before the per-side USB logs, the selector logs its categories for this mode and
				// GC() runs.
				this.contentSelector.GB(this.transferMode);
				this.GC();
				// The source is logged when the destination's AC.GD is Paired; the destination,
				// the direction and the package platform are logged only when the source's AC.GD
				// is Trusted.
				if (lB2.AC.GD == YYD.Paired)
				{
					this.LogUsbConnection(lB, true);
				}
				if (lB.AC.GD == YYD.Trusted)
				{
					this.LogUsbConnection(lB2, false);
					StringBuilder stringBuilder = new StringBuilder(lB.NC.DR.ToString());
					stringBuilder.AppendFormat(" >> {0}", lB2.NC.DR.ToString());
					GUI.Z("NUK.LoggingCategory.TransferSelection", stringBuilder.ToString());
					string text = string.Empty;
					if (this.packageManager == null)
					{
						return;
					}
					switch (this.packageManager.Platform)
					{
					case LRI.Z:
						text = "Windows 32 bit";
						break;
					case LRI.I:
						text = "Windows 64 bit";
						break;
					case LRI.AB:
						text = "MacOSX Intel";
						break;
					case LRI.BB:
						text = "Windows ARM";
						break;
					case LRI.DB:
						text = "Linux 32 bit";
						break;
					case LRI.EB:
						text = "Linux 64 bit";
						break;
					}
					if (!string.IsNullOrEmpty(text))
					{
						GUI.BB("NUK.LoggingCategory.PkgPlatform", text);
					}
					// For the Mac and ARM package platforms, a stored time accepted by NXI.I is
					// bucketed by PB(DateTime, ...), then the current time is stored for the next
					// transfer.
					if (this.packageManager.Platform == LRI.AB)
					{
						if (NXI.I(VUI.I.Z.Z, new DateTime(1971, 1, 1)))
						{
							this.PB(VUI.I.Z.Z, "MACOSX", new string[]
							{
								"NUK.LoggingCategory.MACOSX.LessThanADay",
								"NUK.LoggingCategory.MACOSX.AMonthIsEnough",
								"NUK.LoggingCategory.MACOSX.TooLong"
							});
						}
						VUI.I.Z.I = DateTime.Now;
					}
					else if (this.packageManager.Platform == LRI.BB)
					{
						if (NXI.I(VUI.I.Z.I, new DateTime(1971, 1, 1)))
						{
							this.PB(VUI.I.Z.I, "WIN", new string[]
							{
								"NUK.LoggingCategory.WIN.LessThanADay",
								"NUK.LoggingCategory.WIN.AMonthIsEnough",
								"NUK.LoggingCategory.WIN.TooLong"
							});
						}
						VUI.I.Z.Z = DateTime.Now;
					}
				}
			}
		}

		private NSArray GetAppNames(LMH device, bool isSource)
		{
			NSMutableArray nSMutableArray = new NSMutableArray();
			if (device.ZB != null)
			{
				// Unless the sync state is MobileDeviceConversationDone, a KB call is started on
				// ZB and FE is called on it before the entries in PO are read.
				if (((QJK)device.ZB).SyncState != RJK.MobileDeviceConversationDone)
				{
					MMK sync = ((QJK)device.ZB).KB(null, VVI.I);
					sync.FE();
				}
				// A source contributes at most five names and a destination none, e.g. a source
				// with three entries in PO yields three names.
				int num = isSource ? 5 : 0;
				int num2 = (device.ZB.PO.Count < num) ? device.ZB.PO.Count : num;
				for (int i = 0; i < num2; i++)
				{
					FLH fLH = device.ZB.PO[i];
					string nF = fLH.NF;
					if (string.IsNullOrEmpty(nF))
					{
						// An entry without NF takes SG from the first BG item, or else from the
						// first AG item; if both are empty the name stays as it was.
						if (fLH.BG.Count > 0)
						{
							nF = fLH.BG[0].SG;
						}
						else if (fLH.AG.Count > 0)
						{
							nF = fLH.AG[0].SG;
						}
					}
					nSMutableArray.Add(new NSString(nF));
				}
			}
			return nSMutableArray;
		}

		private NSArray GetUnsupportedCategories()
		{
			WQI wQI = this.GetSelection(false);
			NSMutableArray nSMutableArray = new NSMutableArray();
			if (wQI.CB)
			{
				nSMutableArray.Add(new NSString(string.Format("Need_Select_AtLeast_One_Category", 8)));
			}
			if (wQI.BB)
			{
				nSMutableArray.Add(new NSString(string.Format("Need_Select_AtLeast_One_Category", 4)));
			}
			if (wQI.I)
			{
				nSMutableArray.Add(new NSString(string.Format("Need_Select_AtLeast_One_Category", 1)));
			}
			if (wQI.Z)
			{
				nSMutableArray.Add(new NSString(string.Format("Need_Select_AtLeast_One_Category", 128)));
			}
			if (wQI.EB)
			{
				nSMutableArray.Add(new NSString(string.Format("Need_Select_AtLeast_One_Category", 32)));
			}
			if (wQI.DB)
			{
				nSMutableArray.Add(new NSString(string.Format("Need_Select_AtLeast_One_Category", 16)));
			}
			if (wQI.AB)
			{
				nSMutableArray.Add(new NSString(string.Format("Need_Select_AtLeast_One_Category", 2)));
			}
			if (wQI.FB)
			{
				nSMutableArray.Add(new NSString(string.Format("Need_Select_AtLeast_One_Category", 64)));
			}
			return nSMutableArray;
		}

		public bool IsReady
		{
			get
			{
				return this.isReady;
			}
		}

		public void AC(object sender, EventArgs e)
		{
			this.OnDeviceCountChanged(this.destinationSlot, e);
		}

		private void OnDeviceCountChanged(object caller, EventArgs e)
		{
			int count = PHE.I.Count;
			// With more than two devices, the panel that MXI.I finds for the caller is given the
			// current source and destination.
			if (count > 2)
			{
				UQI uQI = MXI.I(caller);
				uQI.I(this.sourceSlot.BB, this.destinationSlot.BB);
			}
		}

		private void OnForceShow(object sender, EventArgs e)
		{
			this.ShowContents(true);
		}

		private bool IsPickedIosDevice(LMH device)
		{
			DGE dGE = LXI.I(device.AC.ZD);
			if (device.NC.DR == UFE.iOS)
			{
				// True only for an iOS device whose looked-up AV equals -1.
				if ((int)dGE.AV == -1)
				{
					return true;
				}
			}
			return false;
		}

		public void FC(object sender, EventArgs e)
		{
			NSNotification nSNotification = (NSNotification)sender;
			NSWindow nSWindow = (NSWindow)nSNotification.Object;
			// Closing the modal window ends its sheet with the view's KD() code; the helper sheets
			// end plainly; closing the connect window terminates the application.
			if (nSWindow == this.modalWindow)
			{
				NSApplication.SharedApplication.EndSheet(nSWindow, this.view.KD());
				return;
			}
			if (nSWindow == this.view.AndroidAuthorizeTipWindow || nSWindow == this.view.AndroidRecommendationWindow || nSWindow == this.view.iOSRecommendationWindow || nSWindow == this.view.USBDebugTipWindow || nSWindow == this.view.AndroidReconnectTipWindow || nSWindow == this.view.LGPTPWindow || nSWindow == this.view.InstallDeamonWindow)
			{
				NSApplication.SharedApplication.EndSheet(nSWindow);
				return;
			}
			if (nSWindow == this.view.ConnectWindow)
			{
				NSApplication.SharedApplication.Terminate(this);
			}
		}

		public void I(JRI sender)
		{
			HSI item = this.contentSelector.JB(sender.BB);
			if (item != null)
			{
				item.I.FB = NRI.I;
			}
		}

		public void Z(JRI sender, int contactsCount, long totalTime)
		{
			HSI item = this.contentSelector.JB(sender.BB);
			if (item != null)
			{
				item.I.Count = contactsCount;
			}
			this.view.UC(JUI.BB(totalTime, 1000L));
		}

		public void AB(JRI sender)
		{
			HSI item = this.contentSelector.JB(sender.BB);
			if (item != null)
			{
				item.I.FB = NRI.I;
			}
		}

		public void BB(JRI sender)
		{
		}

		public void CB(JRI sender, LRI platform)
		{
			// Only LRI.Z and LRI.AB produce a mismatch alert; other platforms are accepted
			// silently.
			if (platform == LRI.Z)
			{
				NSAlert nSAlert = this.view.PB(ERK.PkgPlatformDiffrentForWin_MAC);
				nSAlert.RunModal();
			}
			if (platform == LRI.AB)
			{
				NSAlert nSAlert2 = this.view.PB(ERK.PkgPlatformDiffrentForMAC_WIN);
				nSAlert2.RunModal();
			}
		}

		public void DB(JRI sender)
		{
			NSAlert nSAlert = this.view.PB(ERK.ItunesNotInstalled);
			nSAlert.RunModal();
		}

		public void EB(JRI sender, NSArray userApps)
		{
			// A null list is replaced with an empty array so the view never receives null.
			if (userApps == null)
			{
				userApps = new NSArray();
			}
			this.BeginInvokeOnMainThread(() => this.view.VC(userApps));
		}

		public void FB(JRI sender)
		{
			this.ClearContents(false);
		}

		public void GB(JRI sender)
		{
			this.ShowContents(false);
		}

		public void GB(JRI sender, bool isForceShow)
		{
			this.ClearContents(true);
			this.ShowContents(isForceShow);
		}

		public void HB(JRI sender, bool isSelect)
		{
			// The view resets Favorites to SelectFavorites before the destination's selection is
			// refreshed.
			this.view.RC(YQK.Favorites, ARK.SelectFavorites);
			this.RefreshDestinationSelection(isSelect);
		}

		public void IB(JRI sender, string stdOut, string stdErr)
		{
			this.view.XB(stdOut, stdErr);
		}

		public void JB(JRI sender, int taskLoopCurrentNumber, bool isSuccessful, string logFileName)
		{
			this.view.BB(taskLoopCurrentNumber, isSuccessful, logFileName);
		}

		private void RefreshSourceLoaded()
		{
			// In WPIOS mode the source's contents are not shown here, because OnSourceDeviceLoaded
			// handles that mode.
			if (this.transferMode != JRK.WPIOS)
			{
				this.ShowContents(false);
				this.UpdateTransferButton();
			}
		}

		private void RefreshSourceUnloaded()
		{
			this.ClearContents(false);
			this.UpdateTransferButton();
		}

		private void RefreshDestinationLoaded()
		{
			this.ShowContents(false);
			this.UpdateTransferButton();
		}

		private void RefreshDestinationUnloaded()
		{
			this.UpdateTransferButton();
		}

		private void RefreshDestinationChanged()
		{
			this.ShowContents(false);
			this.UpdateTransferButton();
		}

		private void RefreshSelection()
		{
			this.UpdateTransferButton();
		}

		private void ResetDeviceStates()
		{
			// The destination is set to Waiting and the source to None, so the destination is the
			// side awaiting a device.
			this.view.JB(XQK.Destination, ZQK.Waiting);
			this.view.JB(XQK.Source, ZQK.None);
		}
	}
}
