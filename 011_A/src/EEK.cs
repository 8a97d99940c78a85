using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace A
{
	/// <summary>
	/// A messages' session of a message store (XFK), on its text (SOH.I) or multimedia messages
	/// (SOH.Z); AB(kind) turns it to the other kind. AB reads the messages (UFK, from the API's XAK
	/// or ZAK), BB writes one into the folder its CS names.
	/// </summary>
	internal class EEK : CEK
	{
		private SOH kind;

		public EEK(XFK owner, SOH kind)
			: base(owner.GZ.AC.ZD.GU, Of(kind))
		{
			this.kind = kind;
		}

		public void AB(SOH kind)
		{
			this.kind = kind;
			this.Target = Of(kind);
		}

		public List<UFK> AB(int from, int to)
		{
			return this.Read(from, to, delegate(int index)
			{
				IntPtr message = Marshal.AllocHGlobal(Math.Max(Marshal.SizeOf(typeof(XAK)), Marshal.SizeOf(typeof(ZAK))));
				try
				{
					GBK id;
					Check(HCK.ReadMessage(this.Handle, index, out id, message));
					if (this.kind == SOH.Mms)
					{
						return new UFK((ZAK)Marshal.PtrToStructure(message, typeof(ZAK)), id);
					}
					return new UFK((XAK)Marshal.PtrToStructure(message, typeof(XAK)), id);
				}
				finally
				{
					Marshal.FreeHGlobal(message);
				}
			});
		}

		/// <summary>The message takes the number the phone gives it.</summary>
		public void BB(UFK message)
		{
			int id;
			Check(HCK.WriteMessage(this.Handle, message.CS, message.SN, message.UN, out id));
			message.EZ = id;
		}

		private static int Of(SOH kind)
		{
			return kind == SOH.Mms ? 5 : 4;
		}
	}
}
