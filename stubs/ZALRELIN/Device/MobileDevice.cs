// Stands in for the phone library's MobileDevice: a connected phone, whose object store
// (_MobileDeviceObject) 006_A's MobileFileSystem reads and writes. Here a phone is a folder
// (DESIGN.md, "Devices: a phone is a folder"), and its object store is that folder's files.
namespace ZALRELIN.Device
{
	public class MobileDevice
	{
		private readonly MobileDeviceCore store;

		/// <summary>The phone whose folder is given.</summary>
		public MobileDevice(string folder)
		{
			this.store = new MobileDeviceCore(folder);
		}

		public MobileDeviceCore _MobileDeviceObject
		{
			get { return this.store; }
		}
	}
}
