using System;
using A;

namespace PhoneTransfer
{
	/// <summary>
	/// The other half of DeviceController: the device slot of QSI (YQI, whose members are the
	/// controller's state, caption, device, its three events and the pick of the next device), and
	/// the panel's update.
	/// </summary>
	public partial class DeviceController
	{
		ZQI YQI.AB {
			get { return this.State; }
			set { this.State = value; }
		}

		string YQI.Z {
			get { return this.Caption; }
			set { this.Caption = value; }
		}

		LMH YQI.BB {
			get { return this.CurrentDevice; }
			set { this.CurrentDevice = value; }
		}

		event EventHandler YQI.CB {
			add { this.CurrentDeviceChanged += value; }
			remove { this.CurrentDeviceChanged -= value; }
		}

		event EventHandler YQI.DB {
			add { this.DeviceReady += value; }
			remove { this.DeviceReady -= value; }
		}

		event EventHandler YQI.EB {
			add { this.DeviceLost += value; }
			remove { this.DeviceLost -= value; }
		}

		void YQI.I (LMH first, LMH second)
		{
			this.SelectNextDevice (first, second);
		}

		/// <summary>The panel's image: the device's, or the no-device image when the slot is empty.</summary>
		void UpdatePanel ()
		{
			if (_currentDevice == null) {
				SetImage (NoDeviceImage);
			} else {
				UpdateImage ();
			}
		}
	}
}
