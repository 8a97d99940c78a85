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

		/// <summary>
		/// The values of a domain of the device (its device.ini lines "domain/key=value"; the lines
		/// without a domain for none): null when it is not there.
		/// </summary>
		public PropertyDictionary GetValues(string domain)
		{
			if (!phone.IsPresent)
				return null;
			var values = new PropertyDictionary();
			string prefix = string.IsNullOrEmpty(domain) ? null : domain + "/";
			foreach (System.Collections.Generic.KeyValuePair<string, string> line in phone.Values) {
				if (prefix == null ? line.Key.IndexOf('/') < 0 : line.Key.StartsWith(prefix, StringComparison.Ordinal))
					values.Add(prefix == null ? line.Key : line.Key.Substring(prefix.Length), line.Value);
			}
			return values;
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
