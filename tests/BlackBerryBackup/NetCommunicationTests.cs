using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BlackBerryBackup10Device;
using Xunit;

namespace Tests.BlackBerryBackup
{
	/// <summary>
	/// 012_A's network client of a phone's backup service: the decryption of a downloaded backup,
	/// and how far the backup and the sign-in go (no session is ever added; the sign-in's addresses
	/// are hidden strings).
	/// </summary>
	public class NetCommunicationTests
	{
		private static byte[] Backup(byte[] header, byte[] data)
		{
			return header.Concat(new byte[32]).Concat(data).ToArray();
		}

		[Fact]
		public void ADecryptedBackupIsTheDataWhoseEncryptionItUndoes()
		{
			string folder = Path.Combine(Path.GetTempPath(), "pt-bb-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			try {
				var random = new Random(7);
				// The id (its bytes 12 to 20 the rounds of the key's stretching, in hex), the file id
				// and the counter.
				var header = new byte[100];
				random.NextBytes(header);
				System.Text.Encoding.ASCII.GetBytes("0000000a").CopyTo(header, 12);
				var data = new byte[1024];
				random.NextBytes(data);
				var client = new NetCommunication();
				var log = new List<string>();
				client.MessageLogged += (sender, message) => log.Add(message);

				string source = Path.Combine(folder, "1.ipd");
				File.WriteAllBytes(source, Backup(header, data));
				Assert.True(client.DecryptBackup(source, "secret"));
				byte[] decrypted = File.ReadAllBytes(source + ".row");
				Assert.Equal(data.Length, decrypted.Length);
				Assert.NotEqual(data, decrypted);
				Assert.Contains(log, line => line.Contains(source + ".row"));

				// The counter mode is its own inverse under the same password and header.
				string again = Path.Combine(folder, "2.ipd");
				File.WriteAllBytes(again, Backup(header, decrypted));
				Assert.True(client.DecryptBackup(again, "secret"));
				Assert.Equal(data, File.ReadAllBytes(again + ".row"));
				Assert.True(client.DecryptBackup(again, "other"));
				Assert.NotEqual(data, File.ReadAllBytes(again + ".row"));

				Assert.False(client.DecryptBackup(Path.Combine(folder, "missing.ipd"), "secret"));
			} finally {
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void ABackupNeedsAConnectedPhoneAndTheSignInStopsAtItsHiddenAddress()
		{
			var client = new NetCommunication();
			string error = null;
			Assert.False(client.Backup(1, Path.GetTempPath(), "secret", ref error));
			Assert.Equal("Device is not connected", error);
			Assert.Equal(string.Empty, client.GetLastStatus(1));

			var log = new List<string>();
			client.MessageLogged += (sender, message) => log.Add(message);
			Assert.Throws<UriFormatException>(() => client.SignIn("127.0.0.1", "user", "secret", ref error));
			Assert.Equal("#9671127.0.0.1#3002user#3002******", log.Single());
		}
	}
}
