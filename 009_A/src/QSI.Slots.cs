using System;
using System.ComponentModel;
using MonoMac.AppKit;
using MonoMac.Foundation;

namespace A
{
	/// <summary>
	/// The other half of QSI: the start (PB(UQK): the window, the two slots and the events of the
	/// device manager), the transfer mode (PB(JRK) enters one, YB() leaves it), the copy button
	/// (ZB), GC and oj.
	/// </summary>
	public partial class QSI
	{
		/// <summary>
		/// How many contacts a copy takes while the program is not registered (JTI's limited mode);
		/// the code does not give the number.
		/// </summary>
		private const int TrialItemLimit = 10;

		/// <summary>
		/// Takes the main window, makes the source and destination panels the two slots, listens to
		/// the slots, the device manager and the phones on the bus, and places the phones already
		/// there.
		/// </summary>
		public void PB(UQK view)
		{
			this.view = view;
			this.sourcePanel.MainController = view;
			this.destinationPanel.MainController = view;
			this.sourceSlot = this.sourcePanel;
			this.destinationSlot = this.destinationPanel;
			this.AttachSlotEvents();
			PHE.I.DeviceAdded -= this.OnDeviceAdded;
			PHE.I.DeviceAdded += this.OnDeviceAdded;
			PHE.I.DeviceRemoved -= this.OnDeviceRemoved;
			PHE.I.DeviceRemoved += this.OnDeviceRemoved;
			PHE.I.ConnectionRequested -= this.OnConnectionRequested;
			PHE.I.ConnectionRequested += this.OnConnectionRequested;
			IHE.I.Added -= this.OnLockDownDeviceAdded;
			IHE.I.Added += this.OnLockDownDeviceAdded;
			IHE.I.Removed -= this.OnLockDownDeviceRemoved;
			IHE.I.Removed += this.OnLockDownDeviceRemoved;
			this.ResetDeviceStates();
			this.AC();
		}

		/// <summary>Enters a transfer mode: the phones there fill the slots as the mode has them.</summary>
		public void PB(JRK mode)
		{
			this.transferMode = mode;
			this.AC();
			this.UpdateTransferButton();
		}

		/// <summary>Leaves the transfer mode: the slots and the contents are emptied.</summary>
		public void YB()
		{
			this.ClearContents(true);
			this.transferMode = JRK.Nop;
			this.sourceSlot.BB = BWI.I;
			this.destinationSlot.BB = BWI.I;
			this.includeAppsAndDocs = false;
			this.view.CB(false);
			this.ResetDeviceStates();
			this.UpdateTransferButton();
		}

		/// <summary>
		/// The copy button: the device-count limit, the confirmation of the two phones, the tally
		/// of the destination, the usage data, then the copy (JTI), limited to the trial's contacts
		/// while the program is not registered.
		/// </summary>
		public void ZB(object sender, EventArgs e)
		{
			if (this.sourceSlot.BB == null || this.destinationSlot.BB == null)
			{
				return;
			}
			if (this.om() != 0)
			{
				return;
			}
			if (this.ConfirmDevices() != 1)
			{
				return;
			}
			this.RecordDestinationDevice(true);
			this.LogTransferStart();
			FVI appDelegate = (FVI)NSApplication.SharedApplication.Delegate;
			int limit = appDelegate.I() ? int.MaxValue : TrialItemLimit;
			this.transferTask = new JTI(this.destinationSlot.BB, this.sourceSlot.BB, this.GetSelection(false), limit, this.view);
			this.transferTask.pb();
			this.transferTask = SXI.I;
		}

		/// <summary>Logs the transfer mode with the start of a copy.</summary>
		public void GC()
		{
			GUI.BB("NUK.LoggingCategory.TransferMode", this.transferMode.ToString());
		}

		/// <summary>
		/// The Android mode's package source, as the package page shows it: the Description of its
		/// LRI; null in the other modes.
		/// </summary>
		public NSString oj()
		{
			if (this.transferMode == JRK.Android)
			{
				LRI source = this.packageManager.Platform;
				object[] descriptions = typeof(LRI).GetField(source.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
				return new NSString(descriptions.Length > 0 ? ((DescriptionAttribute)descriptions[0]).Description : source.ToString());
			}
			return null;
		}
	}
}
