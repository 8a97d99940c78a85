using System;
using System.Runtime.InteropServices;
using System.Text;

namespace A
{
	public static class PUI
	{
		/// <summary>
		/// Values are passed to SHGetFolderPath as folder IDs; JB and NB share the value 5.
		/// </summary>
		public enum OUI
		{
			I = 26,
			Z = 35,
			AB = 43,
			BB = 33,
			CB = 0,
			DB = 16,
			EB = 6,
			FB = 34,
			GB = 32,
			HB = 28,
			IB = 17,
			JB = 5,
			KB = 13,
			LB = 39,
			MB = 14,
			NB = 5,
			OB = 38,
			PB = 2,
			QB = 8,
			RB = 9,
			SB = 11,
			TB = 7,
			UB = 37,
			VB = 21
		}

		[DllImport("shfolder.dll", EntryPoint = "SHGetFolderPath", CharSet = CharSet.Auto)]
		internal static extern int I(IntPtr I, int Z, IntPtr AB, int BB, StringBuilder CB);

		/// <summary>
		/// Uses a 1024-character buffer and retries with folder 5 when the first result is empty.
		/// </summary>
		public static string I(OUI I)
		{
			StringBuilder stringBuilder = new StringBuilder(1024);
			PUI.I(IntPtr.Zero, (int)I, IntPtr.Zero, 0, stringBuilder);
			string result = ((object)stringBuilder).ToString();
			if (string.IsNullOrEmpty(result))
			{
				PUI.I(IntPtr.Zero, 5, IntPtr.Zero, 0, stringBuilder);
				result = ((object)stringBuilder).ToString();
			}
			return result;
		}
	}
}
