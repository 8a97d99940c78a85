using ZALRELIN.Device;

namespace A
{
	/// <summary>
	/// A phone on the bus (009_A's device manager IHE lists one per phone; a connection's ZD may be
	/// one): YU is the state of its driver's install, which 009_A's JTI moves from 2 back to 1 after
	/// a copy; AV is a number QSI compares with -1, which no file sets.
	/// </summary>
	public class DGE : TFE
	{
		public DGE(string path, string name, string id, string manufacturer, string model, UFE platform)
			: base(path, name, id, manufacturer, model, platform)
		{
			this.XU = new UsbDescriptor(name, id);
		}

		/// <summary>The phone's USB descriptor as the bus reports it.</summary>
		public UsbDescriptor XU { get; }

		public int AV { get; set; }

		public DeviceDriverInstallState YU { get; set; }
	}
}
