using System;
using Servers;
using Xunit;

namespace Tests.WinPhone
{
	/// <summary>
	/// 002_A's update-package query (ABL.gg) against the stand-in of its server. The plug-in reads
	/// the server's address once, so the query runs in a domain of its own, started with the setting.
	/// </summary>
	[Collection(Tests.Program.DeviceTests.Collection)]
	public class PackageQueryTests
	{
		[Fact]
		public void TheUpdatePackageQueryGetsThePackageTheServerHoldsForTheSystemVersion()
		{
			using (var server = new DevicePackageServer()) {
				server.Add("8.1", "WP81_Pack.cab");
				Environment.SetEnvironmentVariable("PHONETRANSFER_DEVICE_PACKAGES", server.Url.TrimEnd('/'));
				AppDomain domain = AppDomain.CreateDomain("packages", null, AppDomain.CurrentDomain.SetupInformation);
				try {
					domain.DoCallBack(Ask);
					Assert.Equal("WP81_Pack.cab", domain.GetData("8.1"));
					// A version the server holds no package for: no device_Pack in the answer.
					Assert.Null(domain.GetData("7.8"));
				} finally {
					AppDomain.Unload(domain);
					Environment.SetEnvironmentVariable("PHONETRANSFER_DEVICE_PACKAGES", null);
				}
			}
		}

		private static void Ask()
		{
			foreach (string os in new[] { "8.1", "7.8" })
				AppDomain.CurrentDomain.SetData(os, WinphoneBackupDevice.ABL.gg(os));
		}
	}
}
