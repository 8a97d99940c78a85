// Part of the stand-in for the phone vendor's mobile-device driver library (see MobileDevice.cs):
// the phone behind it, a folder on the device bus (DESIGN.md, "Devices"). Its device.ini is read
// anew at each look, so a phone can be locked, unlocked or trusted while it is plugged in:
// locked=yes (the passcode lock is on), trusted=no (the trust dialog waits for an answer) or
// trusted=denied, paired=yes (this computer holds its pair record from before), mode=recovery or
// mode=dfu (the phone is not in its normal mode).
using System;
using System.Collections.Generic;
using System.IO;
using Devices;

namespace IOSConnection
{
	internal sealed class Phone
	{
		/// <summary>The pair records this computer holds, by the phone's serial.</summary>
		static readonly HashSet<string> pairRecords = new HashSet<string>(StringComparer.Ordinal);

		readonly string path;

		internal Phone(string path)
		{
			this.path = path;
		}

		internal string Path {
			get { return path; }
		}

		internal bool IsPresent {
			get { return File.Exists(System.IO.Path.Combine(path, BusDevice.InfoFile)); }
		}

		/// <summary>A value of the phone's device.ini, "" when it is not there (or the phone is gone).</summary>
		internal string this[string key] {
			get {
				try {
					return IsPresent ? BusDevice.Read(path)[key] : string.Empty;
				} catch (IOException) {
					return string.Empty;
				}
			}
		}

		/// <summary>All the values of the phone's device.ini (none when it is gone).</summary>
		internal IEnumerable<KeyValuePair<string, string>> Values {
			get {
				var values = new List<KeyValuePair<string, string>>();
				if (!IsPresent)
					return values;
				foreach (string line in File.ReadAllLines(System.IO.Path.Combine(path, BusDevice.InfoFile))) {
					int equals = line.IndexOf('=');
					if (equals > 0)
						values.Add(new KeyValuePair<string, string>(line.Substring(0, equals).Trim(), line.Substring(equals + 1).Trim()));
				}
				return values;
			}
		}

		internal bool Is(string key, string value)
		{
			return string.Equals(this[key], value, StringComparison.OrdinalIgnoreCase);
		}

		internal bool IsPaired {
			get {
				lock (pairRecords)
					return pairRecords.Contains(this["serial"]) || Is("paired", "yes");
			}
		}

		internal void SetPaired(bool paired)
		{
			lock (pairRecords) {
				if (paired)
					pairRecords.Add(this["serial"]);
				else
					pairRecords.Remove(this["serial"]);
			}
		}

		/// <summary>What the phone answers to a request that needs its trust: locked, untrusted, or fine.</summary>
		internal ErrorCode Trust(ErrorCode locked, ErrorCode pending)
		{
			if (!IsPresent)
				return ErrorCode.NotConnected;
			if (Is("locked", "yes"))
				return locked;
			if (Is("trusted", "denied"))
				return ErrorCode.UserDeniedPairing;
			if (Is("trusted", "no"))
				return pending;
			return ErrorCode.Success;
		}

		/// <summary>Sets a value of device.ini, written whole and then renamed, as the bus reads it.</summary>
		internal void Set(string key, string value)
		{
			string ini = System.IO.Path.Combine(path, BusDevice.InfoFile);
			var lines = new List<string>();
			foreach (string line in File.ReadAllLines(ini)) {
				if (!line.StartsWith(key + "=", StringComparison.OrdinalIgnoreCase))
					lines.Add(line);
			}
			lines.Add(key + "=" + value);
			string temporary = ini + ".tmp";
			File.WriteAllLines(temporary, lines);
			File.Copy(temporary, ini, true);
			File.Delete(temporary);
		}

		/// <summary>A request sent to one of the phone's services: the phone runs nothing, so it is logged to service.log.</summary>
		internal void Log(string service, string request)
		{
			File.AppendAllText(System.IO.Path.Combine(path, "service.log"), service + ": " + request + Environment.NewLine);
		}
	}
}
