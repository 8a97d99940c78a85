using System;
using System.Runtime.InteropServices;

namespace A
{
	[ComImport, ProgId("Syromex.Multimedia.RemoteMediaConverter2"), Guid("245EF0A9-6489-46FB-BFAE-DE90356B9D6A"), ClassInterface(ClassInterfaceType.None)]
	public class BDM
	{
		public const string I = "245EF0A9-6489-46FB-BFAE-DE90356B9D6A";
		public const string Z = "Syromex.Multimedia.RemoteMediaConverter2";
	}
}
