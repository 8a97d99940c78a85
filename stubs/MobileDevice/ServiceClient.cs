// Part of the stand-in for the phone vendor's mobile-device driver library (see MobileDevice.cs):
// a client of one of the device's services. The device runs no services: what is sent to one is
// written to the phone folder's service.log, and no reply comes back.
using System;
using System.Collections.Generic;
using System.Text;

namespace IOSConnection
{
	public sealed class ServiceClient : IDisposable
	{
		readonly MobileDevice device;
		readonly string name;
		bool open;

		public ServiceClient(MobileDevice device, string name)
		{
			this.device = device;
			this.name = name;
		}

		/// <summary>Starts the service on the device; the pairing validation answers as the device's trust stands.</summary>
		public ErrorCode StartService(bool secure, bool wait)
		{
			Phone phone = device.Phone;
			if (name == ServiceNames.PairingValidation)
				return phone.Trust(ErrorCode.PasswordProtected, ErrorCode.PairingDialogResponsePending);
			return phone.Trust(ErrorCode.PasswordProtected, ErrorCode.PairingNotTrusted);
		}

		public bool Open()
		{
			open = StartService(true, false) == ErrorCode.Success;
			return open;
		}

		public bool Send(PropertyDictionary request, PlistFormat format)
		{
			if (!open || !device.IsConnected)
				return false;
			var text = new StringBuilder();
			foreach (KeyValuePair<string, string> entry in request.Entries)
				text.Append(entry.Key).Append('=').Append(entry.Value).Append(' ');
			device.Phone.Log(name, text.ToString().TrimEnd());
			return true;
		}

		/// <summary>False: the device sends no reply.</summary>
		public bool Receive(ref PropertyDictionary reply)
		{
			return false;
		}

		public void Dispose()
		{
			open = false;
		}
	}

	/// <summary>The names of the device services the library knows.</summary>
	public static class ServiceNames
	{
		public const string PairingValidation = "pairing-validation";
	}

	public enum PlistFormat
	{
		Xml,
		Binary,
	}

	/// <summary>A property list of text values, as the device's services take and give them.</summary>
	public sealed class PropertyDictionary
	{
		readonly Dictionary<string, string> entries = new Dictionary<string, string>(StringComparer.Ordinal);

		public void Add(string key, string value)
		{
			entries[key] = value;
		}

		public string GetString(string key)
		{
			string value;
			return entries.TryGetValue(key, out value) ? value : null;
		}

		public IEnumerable<string> Keys {
			get { return entries.Keys; }
		}

		internal IEnumerable<KeyValuePair<string, string>> Entries {
			get { return entries; }
		}
	}
}
