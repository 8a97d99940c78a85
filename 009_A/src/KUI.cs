using System;
using System.Text;

namespace A
{
	/// <summary>
	/// Stored values are Base64 of UTF-16 big-endian text.
	/// </summary>
	public class KUI
	{
		public static string I()
		{
			string text = string.Empty;
			string x = VUI.I.Z.BusinessLimitDeviceEmail;
			if (x != null && NVI.I(x, string.Empty))
			{
				text = Encoding.BigEndianUnicode.GetString(Convert.FromBase64String(x));
			}
			return text;
		}

		public static string Z()
		{
			string text = string.Empty;
			string x = VUI.I.Z.DeviceInfoData;
			if (x != null && NVI.I(x, string.Empty))
			{
				text = Encoding.BigEndianUnicode.GetString(Convert.FromBase64String(x));
			}
			return text;
		}

		public static void I(string I)
		{
			VUI.I.Z.DeviceInfoData = Convert.ToBase64String(Encoding.BigEndianUnicode.GetBytes(I));
		}

		/// <summary>
		/// Always false.
		/// </summary>
		public static bool pp()
		{
			return false;
		}
	}
}
