using System;

namespace A
{
	/// <summary>
	/// A text message as the PC-connectivity API reads it: its options Z (PAK: status and format),
	/// the number al of its addresses am (RAK), its body ak of AB bytes (UTF-16) and its time an.
	/// </summary>
	internal struct XAK
	{
		public int Z;
		public uint al;
		public IntPtr am;
		public int AB;
		public IntPtr ak;
		public DeviceTime an;
	}
}
