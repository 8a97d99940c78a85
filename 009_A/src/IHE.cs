using System;
using System.Collections;
using System.Collections.Generic;
using Devices;

namespace A
{
	/// <summary>
	/// The phones on the bus, each as its descriptor (DGE), in the order they came: the device
	/// manager (PHE) makes a device of each through its plug-in, and QSI looks among them for phones
	/// that wait to be trusted (LockDown). Added and Removed come on the bus's thread.
	/// </summary>
	internal sealed class IHE : IEnumerable<DGE>
	{
		internal static readonly IHE I = new IHE();

		private readonly List<DGE> phones = new List<DGE>();
		private DeviceBus bus;

		internal event Action<DGE> Added;

		internal event Action<DGE> Removed;

		internal void Start()
		{
			lock (this.phones)
			{
				if (this.bus != null)
				{
					return;
				}
				this.bus = new DeviceBus();
			}
			this.bus.Arrived += this.OnArrived;
			this.bus.Removed += this.OnRemoved;
			this.bus.Start();
		}

		internal void Stop()
		{
			DeviceBus running;
			lock (this.phones)
			{
				running = this.bus;
				this.bus = null;
			}
			if (running != null)
			{
				running.Dispose();
				running.Arrived -= this.OnArrived;
				running.Removed -= this.OnRemoved;
				// A bus started again reports the phones present anew.
				lock (this.phones)
				{
					this.phones.Clear();
				}
			}
		}

		private void OnArrived(BusDevice device)
		{
			UFE platform;
			if (!Enum.TryParse(device["platform"], true, out platform))
			{
				platform = UFE.None;
			}
			DGE phone = new DGE(device.Path, device["name"], device["serial"], device["manufacturer"], device["model"], platform);
			lock (this.phones)
			{
				this.phones.Add(phone);
			}
			Action<DGE> added = this.Added;
			if (added != null)
			{
				added(phone);
			}
		}

		private void OnRemoved(BusDevice device)
		{
			DGE phone;
			lock (this.phones)
			{
				phone = this.phones.Find(p => p.WC == device.Path);
				if (phone == null)
				{
					return;
				}
				this.phones.Remove(phone);
			}
			Action<DGE> removed = this.Removed;
			if (removed != null)
			{
				removed(phone);
			}
		}

		public IEnumerator<DGE> GetEnumerator()
		{
			lock (this.phones)
			{
				return ((IEnumerable<DGE>)this.phones.ToArray()).GetEnumerator();
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
