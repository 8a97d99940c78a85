using System;

namespace A
{
	/// <summary>
	/// A multimedia message as the PC-connectivity API reads it: its options Z (PAK), the number ap
	/// of its addresses aq (RAK), its data at of AB bytes and its time ar.
	/// </summary>
	internal struct ZAK
	{
		public int Z;
		public uint ap;
		public IntPtr aq;
		public int AB;
		public IntPtr at;
		public DeviceTime ar;
	}
}
