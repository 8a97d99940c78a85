using System.Runtime.InteropServices;

namespace A
{
	/// <summary>
	/// A folder or file as the PC-connectivity API finds it (HCK.Z, HCK.NextFile): its name I, the
	/// memory (volume) it is on AB, its path Z, size BB, attributes CB and time DB. Its strings are
	/// the API's, freed by HCK.GB.
	/// </summary>
	internal struct XBK
	{
		[MarshalAs(UnmanagedType.LPWStr)]
		public string I;
		[MarshalAs(UnmanagedType.LPWStr)]
		public string AB;
		[MarshalAs(UnmanagedType.LPWStr)]
		public string Z;
		public long BB;
		public int CB;
		public DeviceTime DB;
	}
}
