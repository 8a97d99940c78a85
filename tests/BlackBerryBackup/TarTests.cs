using System;
using System.IO;
using System.Text;
using A;
using WUL.Tar;
using Xunit;

namespace Tests.BlackBerryBackup
{
	/// <summary>012_A's tar writer and reader (WUL.Tar): entries, headers and checksums, long names, damaged archives.</summary>
	public class TarTests
	{
		internal static byte[] Tar(params string[] namesAndTexts)
		{
			var archive = new MemoryStream();
			var tar = new TarOutputStream(archive);
			for (int i = 0; i < namesAndTexts.Length; i += 2) {
				byte[] data = Encoding.UTF8.GetBytes(namesAndTexts[i + 1]);
				TWB entry = TWB.CreateTarEntry(namesAndTexts[i]);
				entry.Size = data.Length;
				tar.PutNextEntry(entry);
				tar.Write(data, 0, data.Length);
				tar.CloseEntry();
			}
			tar.Close();
			return archive.ToArray();
		}

		private static string Read(TarInputStream tar)
		{
			var text = new MemoryStream();
			tar.CopyEntryContents(text);
			return Encoding.UTF8.GetString(text.ToArray());
		}

		[Fact]
		public void EntriesWrittenAreReadBackInOrderWithTheirContents()
		{
			string longName = "photos/" + new string('p', 120) + ".jpg";
			byte[] archive = Tar("contacts.xml", "<ContactContent/>", longName, new string('x', 1500), "empty.txt", "");
			// Blocks of 512 bytes, written in records of 20 blocks.
			Assert.Equal(0, archive.Length % (20 * 512));

			var tar = new TarInputStream(new MemoryStream(archive));
			TWB first = tar.GetNextEntry();
			Assert.Equal("contacts.xml", first.Name);
			Assert.True(first.TarHeader.IsChecksumValid);
			// Read stops at the end of the entry.
			Assert.Equal("<ContactContent/>", Read(tar));
			// A name of 100 characters or more goes before its entry as a long-name record.
			TWB second = tar.GetNextEntry();
			Assert.Equal(longName, second.Name);
			Assert.Equal(1500, second.Size);
			Assert.Equal(new string('x', 1500), Read(tar));
			TWB third = tar.GetNextEntry();
			Assert.Equal("empty.txt", third.Name);
			Assert.Equal(string.Empty, Read(tar));
			Assert.Null(tar.GetNextEntry());
			Assert.Null(tar.GetNextEntry());
		}

		[Fact]
		public void AnEntryNotReadToItsEndIsSkippedByTheNext()
		{
			var tar = new TarInputStream(new MemoryStream(Tar("a.txt", new string('a', 2000), "b.txt", "b")));
			tar.GetNextEntry();
			var buffer = new byte[10];
			Assert.Equal(10, tar.Read(buffer, 0, 10));
			Assert.Equal(1990, tar.Available);
			Assert.Equal("b.txt", tar.GetNextEntry().Name);
			Assert.Equal("b", Read(tar));
		}

		[Fact]
		public void AHeaderIsSixOctalDigitsOfChecksumOverTheBlockAndParsesBack()
		{
			TWB entry = TWB.CreateTarEntry("folder/");
			Assert.True(entry.IsDirectory);
			entry = TWB.CreateTarEntry("notes.txt");
			Assert.False(entry.IsDirectory);
			entry.Size = 420;
			var block = new byte[512];
			entry.WriteEntryHeader(block);
			// Size in octal, the checksum as six digits and a NUL, then a space.
			Assert.Equal("00000000644", Encoding.ASCII.GetString(block, 124, 11));
			int sum = 0;
			for (int i = 0; i < 512; i++)
				sum += (i >= 148 && i < 156) ? ' ' : block[i];
			Assert.Equal(Convert.ToString(sum, 8).PadLeft(6, '0') + "\0 ", Encoding.ASCII.GetString(block, 148, 8));
			var parsed = new TWB(block);
			Assert.True(parsed.TarHeader.IsChecksumValid);
			Assert.Equal("notes.txt", parsed.Name);
			Assert.Equal(420, parsed.Size);
			Assert.Equal(entry.TarHeader.ModTime, parsed.TarHeader.ModTime);

			block[10] ^= 1;
			Assert.False(new TWB(block).TarHeader.IsChecksumValid);
			Assert.Equal(10, TarHeader.ParseOctal(Encoding.ASCII.GetBytes("   12 7"), 0, 7));
		}

		[Fact]
		public void ADamagedArchiveIsRefused()
		{
			byte[] archive = Tar("a.txt", new string('a', 3000));
			// A header whose checksum does not match.
			byte[] bad = (byte[])archive.Clone();
			bad[0] ^= 1;
			Assert.Throws<TarException>(() => new TarInputStream(new MemoryStream(bad)).GetNextEntry());
			// An archive cut short in the middle of an entry's data, within its first record or after it.
			byte[] big = Tar("a.txt", new string('a', 30000));
			foreach (int cut in new[] { 512 + 1024, 20 * 512 }) {
				var tar = new TarInputStream(new MemoryStream(big, 0, cut));
				tar.GetNextEntry();
				Assert.Throws<TarException>(() => Read(tar));
			}
			// Fewer bytes written than the entry's size.
			var output = new TarOutputStream(new MemoryStream());
			TWB entry = TWB.CreateTarEntry("b.txt");
			entry.Size = 10;
			output.PutNextEntry(entry);
			output.Write(new byte[4], 0, 4);
			Assert.Throws<TarException>(() => output.CloseEntry());
		}
	}
}
