// Part of the stand-in for the phone vendor's mobile-device driver library (see MobileDevice.cs):
// a lockdown session with the device and its client.
using System;

namespace IOSConnection
{
	public sealed class LockdownSession : IDisposable
	{
		readonly LockdownClient client;

		public LockdownSession(DeviceInfo info)
		{
			client = new LockdownClient(info.Phone);
		}

		public LockdownClient Client {
			get { return client; }
		}

		public void Dispose()
		{
		}
	}

	public sealed class LockdownClient
	{
		readonly Phone phone;

		internal LockdownClient(Phone phone)
		{
			this.phone = phone;
		}

		/// <summary>Starts a session; the device takes it once it is unlocked and trusts this computer.</summary>
		public ErrorCode StartSession()
		{
			ErrorCode result = phone.Trust(ErrorCode.DeviceLocked, ErrorCode.PairingNotTrusted);
			if (result == ErrorCode.Success)
				phone.SetPaired(true);
			return result;
		}

		/// <summary>Puts the device into recovery mode.</summary>
		public ErrorCode EnterRecovery()
		{
			if (!phone.IsPresent)
				return ErrorCode.NotConnected;
			phone.Set("mode", "recovery");
			return ErrorCode.Success;
		}
	}
}
