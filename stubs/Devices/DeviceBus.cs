// Stands in for the bus the phones are plugged into (the USB notifications of phones arriving and
// leaving, and the descriptors they give): a phone is a folder (DESIGN.md, "Devices"). The folder
// that PHONETRANSFER_DEVICES names holds one subfolder per connected phone, with a device.ini of
// key=value lines (platform, name, manufacturer, model, serial, os). Once started, the bus reports
// the phones present, then each phone folder added or removed, as an arrival or a removal, on its
// own thread. A subfolder counts as a phone once its device.ini is there.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Devices
{
	public sealed class DeviceBus : IDisposable
	{
		public const string FolderVariable = "PHONETRANSFER_DEVICES";

		/// <summary>How often the folder is looked at, in milliseconds.</summary>
		const int Interval = 200;

		readonly string folder;
		readonly Dictionary<string, BusDevice> present = new Dictionary<string, BusDevice>(StringComparer.Ordinal);
		Timer timer;
		int busy;

		/// <summary>The bus of the folder PHONETRANSFER_DEVICES names; without one, no phone is ever there.</summary>
		public DeviceBus()
			: this(Environment.GetEnvironmentVariable(FolderVariable))
		{
		}

		public DeviceBus(string folder)
		{
			this.folder = folder;
		}

		public event Action<BusDevice> Arrived;

		public event Action<BusDevice> Removed;

		public void Start()
		{
			if (timer == null && !string.IsNullOrEmpty(folder))
				timer = new Timer(state => Look(), null, 0, Interval);
		}

		public void Dispose()
		{
			Timer running = timer;
			timer = null;
			if (running != null) {
				using (var stopped = new ManualResetEvent(false)) {
					running.Dispose(stopped);
					stopped.WaitOne();
				}
			}
		}

		/// <summary>
		/// A shell command sent to the phone with this serial: a phone folder runs no commands, so
		/// the command is written to its shell.log and the phone prints nothing. False when no phone
		/// on the bus has the serial.
		/// </summary>
		public static bool Shell(string serial, string command, out string output)
		{
			output = null;
			string phone = Find(serial);
			if (phone == null)
				return false;
			File.AppendAllText(Path.Combine(phone, "shell.log"), command + Environment.NewLine);
			output = string.Empty;
			return true;
		}

		/// <summary>The folder of the phone on the bus with this serial, or null.</summary>
		public static string Find(string serial)
		{
			string folder = Environment.GetEnvironmentVariable(FolderVariable);
			if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
				return null;
			foreach (string phone in Directory.GetDirectories(folder)) {
				if (File.Exists(Path.Combine(phone, BusDevice.InfoFile)) && BusDevice.Read(phone)["serial"] == serial)
					return phone;
			}
			return null;
		}

		void Look()
		{
			// A look that takes longer than the interval is not run twice at once.
			if (Interlocked.Exchange(ref busy, 1) == 1)
				return;
			try {
				var now = new HashSet<string>(StringComparer.Ordinal);
				if (Directory.Exists(folder)) {
					foreach (string phone in Directory.GetDirectories(folder)) {
						if (File.Exists(Path.Combine(phone, BusDevice.InfoFile)))
							now.Add(phone);
					}
				}
				foreach (string gone in new List<string>(present.Keys)) {
					if (!now.Contains(gone)) {
						BusDevice device = present[gone];
						present.Remove(gone);
						Action<BusDevice> removed = Removed;
						if (removed != null)
							removed(device);
					}
				}
				var added = new List<string>(now);
				added.Sort(StringComparer.Ordinal);
				foreach (string phone in added) {
					if (!present.ContainsKey(phone)) {
						BusDevice device = BusDevice.Read(phone);
						present.Add(phone, device);
						Action<BusDevice> arrived = Arrived;
						if (arrived != null)
							arrived(device);
					}
				}
			} catch (Exception e) {
				Console.Error.WriteLine("device bus: " + e.Message);
			} finally {
				Interlocked.Exchange(ref busy, 0);
			}
		}
	}
}
