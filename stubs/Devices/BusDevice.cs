// Part of the device-bus stand-in: one phone on the bus, a folder, described by the key=value
// lines of its device.ini.
using System;
using System.Collections.Generic;
using System.IO;

namespace Devices
{
	public sealed class BusDevice
	{
		public const string InfoFile = "device.ini";

		readonly Dictionary<string, string> values;

		BusDevice(string path, Dictionary<string, string> values)
		{
			Path = path;
			this.values = values;
		}

		/// <summary>The phone's folder, which is also its id on the bus.</summary>
		public string Path { get; private set; }

		/// <summary>A value of device.ini (platform, name, manufacturer, model, serial, os), or "".</summary>
		public string this[string key] {
			get {
				string value;
				return values.TryGetValue(key, out value) ? value : string.Empty;
			}
		}

		public static BusDevice Read(string path)
		{
			var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			foreach (string line in File.ReadAllLines(System.IO.Path.Combine(path, InfoFile))) {
				int equals = line.IndexOf('=');
				if (equals > 0)
					values[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
			}
			return new BusDevice(path, values);
		}
	}
}
