using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using ZALRELIN.Device.BlackBerry.Serialization;

namespace A
{
	/// <summary>
	/// The contacts' session of a device (XDK.Session): BB begins a batch of writes, CB commits it
	/// and ni drops it; AB reads the contacts, each from the XML of its record that the API hands
	/// over; Save and Delete write a contact (ODK.GZ).
	/// </summary>
	internal class DEK : CEK
	{
		private static readonly XmlSerializer Records = new XmlSerializer(typeof(ContactRecord));

		private XDK device;

		public DEK(XDK device)
			: base(device.Connection.AC.ZD.GU, 1)
		{
			this.device = device;
		}

		public bool BB()
		{
			return HCK.BeginOperations(this.Handle) >= 0;
		}

		public bool CB()
		{
			return HCK.CommitOperations(this.Handle) >= 0;
		}

		public void ni()
		{
			HCK.EndOperations(this.Handle);
		}

		public List<ODK> AB(int from, int to)
		{
			return this.Read(from, to, delegate(int index)
			{
				GBK id;
				DataBuffer data;
				Check(HCK.ReadContact(this.Handle, index, out id, out data));
				byte[] xml = new byte[data.Length];
				Marshal.Copy(data.Data, xml, 0, data.Length);
				ODK contact = new ODK(this.device);
				contact.AQ = (ContactRecord)Records.Deserialize(new MemoryStream(xml));
				contact.WC = id.AB;
				return contact;
			});
		}

		/// <summary>Writes a new contact (it takes the number the phone gives it) or a changed one.</summary>
		internal bool Save(ODK contact)
		{
			MemoryStream xml = new MemoryStream();
			Records.Serialize(xml, contact.AQ);
			byte[] bytes = xml.ToArray();
			DataBuffer data = default(DataBuffer);
			data.Size = Marshal.SizeOf(typeof(DataBuffer));
			data.Length = bytes.Length;
			data.Data = Marshal.AllocHGlobal(bytes.Length);
			try
			{
				Marshal.Copy(bytes, 0, data.Data, bytes.Length);
				int id;
				if (HCK.WriteContact(this.Handle, contact.BU == YVD.Added ? 0 : contact.WC, data, out id) < 0)
				{
					return false;
				}
				contact.WC = id;
				return true;
			}
			finally
			{
				Marshal.FreeHGlobal(data.Data);
			}
		}

		internal bool Delete(ODK contact)
		{
			return HCK.DeleteItem(this.Handle, contact.WC) >= 0;
		}
	}
}
