// Stands in for the phone vendor's mobile-device driver library (its device handle, lockdown
// session, service clients, pairing calls and recovery-mode calls), which talks to a phone over
// USB and exists for Windows and macOS only. Here a phone is a folder on the device bus (Phone.cs):
// the library connects to it while its folder is there, pairs with it as its device.ini allows,
// and logs what is sent to its services.
using System;
using System.Threading;

namespace IOSConnection
{
	public sealed class MobileDevice : IDisposable
	{
		readonly Phone phone;
		readonly DeviceInfo info;
		EventHandler<DeviceConnectionEventArgs> connectionChanged;
		Timer watch;
		bool connected;

		/// <summary>The device at this path on the bus (the folder of the phone).</summary>
		public MobileDevice(string path)
		{
			phone = new Phone(path);
			info = new DeviceInfo(phone);
			connected = phone.IsPresent;
		}

		public DeviceInfo Info {
			get { return info; }
		}

		public bool IsConnected {
			get { return phone.IsPresent; }
		}

		/// <summary>A new lockdown session with the device.</summary>
		public LockdownSession Lockdown {
			get { return new LockdownSession(info); }
		}

		/// <summary>Raised when the device comes or goes (the library looks twice a second while someone listens).</summary>
		public event EventHandler<DeviceConnectionEventArgs> ConnectionChanged {
			add {
				lock (phone) {
					connectionChanged += value;
					if (watch == null)
						watch = new Timer(state => Look(), null, 500, 500);
				}
			}
			remove {
				lock (phone)
					connectionChanged -= value;
			}
		}

		public bool IsPaired()
		{
			return phone.IsPaired;
		}

		/// <summary>Checks the pair record this computer holds against the device.</summary>
		public ErrorCode ValidatePairing()
		{
			if (!phone.IsPaired)
				return phone.IsPresent ? ErrorCode.MissingPairRecord : ErrorCode.NotConnected;
			return phone.Trust(ErrorCode.PasswordProtected, ErrorCode.PairingNotTrusted);
		}

		/// <summary>Pairs with the device; it takes the pairing once unlocked and trusted.</summary>
		public ErrorCode Pair()
		{
			ErrorCode result = phone.Trust(ErrorCode.PasswordProtected, ErrorCode.PairingDialogResponsePending);
			if (result == ErrorCode.Success)
				phone.SetPaired(true);
			return result;
		}

		public ErrorCode Unpair()
		{
			phone.SetPaired(false);
			return phone.IsPresent ? ErrorCode.Success : ErrorCode.NotConnected;
		}

		/// <summary>Closes the library's connection to the device (the device stays plugged in).</summary>
		public ErrorCode Disconnect()
		{
			return phone.IsPresent ? ErrorCode.Success : ErrorCode.NotConnected;
		}

		public void Dispose()
		{
			lock (phone) {
				connectionChanged = null;
				if (watch != null)
					watch.Dispose();
				watch = null;
			}
		}

		internal Phone Phone {
			get { return phone; }
		}

		void Look()
		{
			bool now = phone.IsPresent;
			EventHandler<DeviceConnectionEventArgs> handler;
			lock (phone) {
				if (now == connected)
					return;
				connected = now;
				handler = connectionChanged;
			}
			if (handler != null)
				handler(this, new DeviceConnectionEventArgs(now));
		}
	}

	public class DeviceConnectionEventArgs : EventArgs
	{
		public DeviceConnectionEventArgs(bool isConnected)
		{
			IsConnected = isConnected;
		}

		public bool IsConnected { get; private set; }
	}
}
