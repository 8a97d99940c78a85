using System;
using System.Collections;
using System.Collections.Generic;
using A;

namespace PhoneTransfer
{
	/// <summary>
	/// The program's device manager (PHE.I): the phones connected, each as the device its plug-in
	/// makes of the phone's descriptor when the phone arrives on the bus (IHE). A phone whose platform
	/// has no plug-in is seen and told, but there is no device to make of it. DeviceAdded,
	/// DeviceRemoved and ConnectionRequested (a device's connection asking before it goes on, with
	/// the device as sender) come on the bus's thread.
	/// </summary>
	public sealed class DeviceManager : IEnumerable<LMH>
	{
		/// <summary>
		/// Each plug-in's entry: it makes the device of its platform from the phone's descriptor
		/// (WinPhone: 002_A's ABL.I with the phone's id, its serial). An entry gives null for a phone it
		/// makes no device of; a backup folder is 012_A's when it holds its tar, else 007's.
		/// </summary>
		internal static readonly Dictionary<UFE, Func<DGE, LMH>> Entries = new Dictionary<UFE, Func<DGE, LMH>>
		{
			{ UFE.BackedUp, phone => JWB.Open(phone) ?? iTunesBackupDevice.BackupDevice.Open(phone) },
			{ UFE.WinPhone, phone => new WinphoneBackupDevice.ABL().I(phone.GU) },
			{ UFE.Symbian, phone => new JEK(phone) },
			{ UFE.iOS, phone => new LYF(phone) },
			{ UFE.Android, phone => new Android.AndroidPhone(phone) },
		};

		private static readonly DeviceManager instance = new DeviceManager();

		private readonly List<LMH> devices = new List<LMH>();
		private readonly Dictionary<DGE, LMH> made = new Dictionary<DGE, LMH>();
		private readonly Dictionary<LMH, EZD> requests = new Dictionary<LMH, EZD>();

		private DeviceManager()
		{
		}

		public static DeviceManager Instance
		{
			get { return instance; }
		}

		/// <summary>True from Stop on, while the program quits.</summary>
		public static bool IsExiting { get; private set; }

		public event Action<LMH> DeviceAdded;

		public event Action<LMH> DeviceRemoved;

		public event EZD ConnectionRequested;

		public int Count
		{
			get
			{
				lock (this.devices)
				{
					return this.devices.Count;
				}
			}
		}

		public void Start()
		{
			IsExiting = false;
			IHE.I.Added -= this.OnPhoneArrived;
			IHE.I.Added += this.OnPhoneArrived;
			IHE.I.Removed -= this.OnPhoneRemoved;
			IHE.I.Removed += this.OnPhoneRemoved;
			IHE.I.Start();
		}

		public void Stop()
		{
			IsExiting = true;
			IHE.I.Stop();
			IHE.I.Added -= this.OnPhoneArrived;
			IHE.I.Removed -= this.OnPhoneRemoved;
			lock (this.devices)
			{
				this.devices.Clear();
				this.made.Clear();
				this.requests.Clear();
			}
		}

		public LMH[] GetDevices()
		{
			lock (this.devices)
			{
				return this.devices.ToArray();
			}
		}

		private void OnPhoneArrived(DGE phone)
		{
			Func<DGE, LMH> entry;
			if (!Entries.TryGetValue(phone.DR, out entry))
			{
				Console.WriteLine("> Phone arrived: {0} ({1}), no plug-in for {1}.", phone.IC, phone.DR);
				return;
			}
			LMH device = entry(phone);
			if (device == null)
			{
				Console.WriteLine("> Phone arrived: {0} ({1}), its plug-in made no device of it.", phone.IC, phone.DR);
				return;
			}
			EZD request = (sender, e) => this.OnConnectionRequested(device, e);
			lock (this.devices)
			{
				this.devices.Add(device);
				this.made[phone] = device;
				this.requests[device] = request;
			}
			VYD events = device.AC as VYD;
			if (events != null)
			{
				events.QD += request;
			}
			Action<LMH> added = this.DeviceAdded;
			if (added != null)
			{
				added(device);
			}
		}

		private void OnPhoneRemoved(DGE phone)
		{
			LMH device;
			EZD request;
			lock (this.devices)
			{
				if (!this.made.TryGetValue(phone, out device))
				{
					return;
				}
				this.made.Remove(phone);
				this.devices.Remove(device);
				this.requests.TryGetValue(device, out request);
				this.requests.Remove(device);
			}
			VYD events = device.AC as VYD;
			if (events != null && request != null)
			{
				events.QD -= request;
			}
			Action<LMH> removed = this.DeviceRemoved;
			if (removed != null)
			{
				removed(device);
			}
		}

		private void OnConnectionRequested(LMH device, FZD e)
		{
			EZD requested = this.ConnectionRequested;
			if (requested != null)
			{
				requested(device, e);
			}
		}

		public IEnumerator<LMH> GetEnumerator()
		{
			return ((IEnumerable<LMH>)this.GetDevices()).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
