// Stands in for the server of the WinPhone plug-in's device packages (002_A's ABL.gg, reached
// through PHONETRANSFER_DEVICE_PACKAGES): its scan page answers, for the system version asked
// (OS), the package file the server holds for it, as JSON; for a version it holds none of, an
// object without it.
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Servers
{
	public sealed class DevicePackageServer : LoopbackServer
	{
		readonly Dictionary<string, string> packages = new Dictionary<string, string>();

		/// <summary>Holds the package file for a system version.</summary>
		public void Add(string os, string package)
		{
			lock (packages)
				packages[os] = package;
		}

		protected override string ContentType {
			get { return "application/json; charset=utf-8"; }
		}

		protected override string Answer(string page, NameValueCollection fields)
		{
			if (page != "BR_DrvScan/Servlet.asp" || fields["UID"] == null)
				return null;
			string package;
			lock (packages)
				if (!packages.TryGetValue(fields["OS"] ?? string.Empty, out package))
					return "{}";
			return "{\"device_Pack\": \"" + package.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"}";
		}
	}
}
