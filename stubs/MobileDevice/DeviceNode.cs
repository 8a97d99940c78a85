// Stands in for the Windows device tree (SetupAPI) that the connection plug-in reads the phone's
// USB node from: a phone on the device bus is one USB node, present while its folder is there.
// Its product id tells the phone's mode, as its device.ini has it (mode=recovery, mode=dfu).
using System.Collections.Generic;

namespace ZALRELIN.Device
{
	public enum DeviceNodeStatus
	{
		NoProblem,
		WillBeRemoved,
		Reinstall,
		NotConfigured,
		FailedInstall,
		UnsignedDriver,
		DriverFailedLoad,
		NotPresent,
	}
}

namespace IOSConnection
{
	public class DeviceNode
	{
		internal readonly Phone phone;

		internal DeviceNode(Phone phone)
		{
			this.phone = phone;
		}

		public ZALRELIN.Device.DeviceNodeStatus Status {
			get { return phone.IsPresent ? ZALRELIN.Device.DeviceNodeStatus.NoProblem : ZALRELIN.Device.DeviceNodeStatus.NotPresent; }
		}

		/// <summary>A phone is a composite USB device: class, subclass and protocol 0.</summary>
		public int ClassCode {
			get { return 0; }
		}

		public int SubClassCode {
			get { return 0; }
		}

		public int ProtocolCode {
			get { return 0; }
		}

		public string InstanceId {
			get { return phone.Path; }
		}

		/// <summary>The nodes below it: a phone folder has none.</summary>
		public IEnumerable<DeviceNode> Children {
			get { return new DeviceNode[0]; }
		}

		/// <summary>Restarts the node: a folder comes back at once, so this tells whether it is there.</summary>
		public bool Restart(bool wait)
		{
			return phone.IsPresent;
		}
	}

	public class UsbDeviceNode : DeviceNode
	{
		/// <summary>The USB node of the phone in this folder.</summary>
		public UsbDeviceNode(string path)
			: base(new Phone(path))
		{
		}

		public int ProductId {
			get {
				if (phone.Is("mode", "recovery"))
					return 0x1281;
				if (phone.Is("mode", "dfu"))
					return 0x1227;
				return 0x12a8;
			}
		}

		public string HardwareId {
			get { return string.Format("USB\\VID_05AC&PID_{0:X4}", ProductId); }
		}

		public string DevicePath {
			get { return phone.Path; }
		}
	}
}
