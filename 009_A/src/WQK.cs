using System;
using System.Net.NetworkInformation;
using System.Text;
using MonoMac.AppKit;

namespace A
{
	/// <summary>
	/// What the program asks of the system: whether a network is up (I()), the OS version (Z() the
	/// major and AB() the minor number), the coding the program keeps texts in (I(string) codes and
	/// Z(string) decodes: Base64 of UTF-16 big-endian, the form KUI keeps its values in), and the
	/// licence server's message to the user (I(string, bool)).
	/// </summary>
	internal static class WQK
	{
		internal static bool I()
		{
			return NetworkInterface.GetIsNetworkAvailable();
		}

		internal static int Z()
		{
			return Environment.OSVersion.Version.Major;
		}

		internal static int AB()
		{
			return Environment.OSVersion.Version.Minor;
		}

		internal static string I(string text)
		{
			return Convert.ToBase64String(Encoding.BigEndianUnicode.GetBytes(text));
		}

		internal static string Z(string text)
		{
			return Encoding.BigEndianUnicode.GetString(Convert.FromBase64String(text));
		}

		/// <summary>
		/// Shows the licence server's message; withdrawn tells that the server took the
		/// registration back.
		/// </summary>
		internal static void I(string info, bool withdrawn)
		{
			NSAlert.WithMessage(withdrawn ? "LicenseWithdrawn" : "LicenseNotice", null, null, null, info ?? string.Empty).RunModal();
		}
	}
}
