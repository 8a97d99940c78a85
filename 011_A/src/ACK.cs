using System.Runtime.InteropServices;

namespace A
{
	/// <summary>
	/// A folder's details as the PC-connectivity API gives them (HCK.I with a path): the structure's
	/// size I, set by the caller, the folder's name Z, and the numbers of files AB and folders BB in
	/// it. The name is the API's, freed by HCK.HB.
	/// </summary>
	internal struct ACK
	{
		public int I;
		[MarshalAs(UnmanagedType.LPWStr)]
		public string Z;
		public int AB;
		public int BB;
	}
}
