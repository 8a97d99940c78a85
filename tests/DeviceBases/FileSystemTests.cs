using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using A;
using ZALRELIN.Device;
using Xunit;

namespace Tests.DeviceBases
{
	/// <summary>006_A's device file system over a phone folder: transfers, the object store, listings.</summary>
	public class FileSystemTests
	{
		public class Profile
		{
			public string Name;
			public int Count;
			public DateTime When;
			public MediaType Kind;
			public List<string> Tags;
			public byte[] Data;
			public Profile Parent;

			public long Total { get; set; }
		}

		private static List<int> WatchProgress(MMK task)
		{
			List<int> reports = new List<int>();
			((NMK)task).ZE += (object sender, ProgressChangedEventArgs e) => reports.Add(e.ProgressPercentage);
			return reports;
		}

		[Fact]
		public void A_file_saved_to_the_phone_exports_back_after_it_with_progress_in_steps()
		{
			using (Phone phone = new Phone())
			{
				Directory.CreateDirectory(phone.PathOf("Music"));
				Source source = new Source(100000);
				source.Gate.Reset();
				string local = phone.Folder + ".mp3";
				List<AKK> ends = new List<AKK>();
				try
				{
					// The export is queued behind the save, which waits at the gate until both are watched.
					MMK save = phone.FileSystem.SaveFileAsync("/Music/a.mp3", source, (sender, e) => ends.Add(e.State), null);
					MMK export = phone.FileSystem.ExportFileAsync("Music/a.mp3", local, (sender, e) => ends.Add(e.State), null);
					List<int> saved = WatchProgress(save);
					List<int> exported = WatchProgress(export);
					source.Gate.Set();

					Assert.True(export.FE());
					Assert.True(save.FE());
					Assert.Equal(new[] { 25, 50, 75, 100 }, saved);
					Assert.Equal(new[] { 25, 50, 75, 100 }, exported);
					Assert.Equal(2, ends.Count);
					Assert.All(ends, end => Assert.Equal(AKK.Succeeded, end));
					Assert.Equal(source.Bytes, File.ReadAllBytes(local));
					// The program opens it through the Core's HMH.
					HMH files = phone.FileSystem;
					using (Stream stream = files.DB(files.UB.I("Music/", "/a.mp3"), PUK.Read, FileOptions.SequentialScan))
					{
						Assert.Equal(100000, new BinaryReader(stream).ReadBytes(200000).Length);
					}
				}
				finally
				{
					File.Delete(local);
				}
			}
		}

		[Fact]
		public void An_object_written_to_the_phone_reads_back_with_its_members()
		{
			using (Phone phone = new Phone())
			{
				Profile profile = new Profile
				{
					Name = "home", Count = -3, When = new DateTime(2020, 2, 29, 8, 30, 0, DateTimeKind.Utc), Kind = MediaType.Ringtone,
					Tags = new List<string> { "a", null, "c" }, Data = new byte[] { 1, 2, 3 }, Total = 1L << 40,
					Parent = new Profile { Name = "root" },
				};

				Assert.True(phone.FileSystem.WriteObject("profile.dat", profile));
				Assert.True(phone.FileSystem.WriteObject("count.dat", 7));
				Profile back = phone.FileSystem.ReadObject<Profile>("profile.dat");

				Assert.Equal("home", back.Name);
				Assert.Equal(-3, back.Count);
				Assert.Equal(profile.When, back.When);
				Assert.Equal(MediaType.Ringtone, back.Kind);
				Assert.Equal(new[] { "a", null, "c" }, back.Tags);
				Assert.Equal(new byte[] { 1, 2, 3 }, back.Data);
				Assert.Equal(1L << 40, back.Total);
				Assert.Equal("root", back.Parent.Name);
				Assert.Null(back.Parent.Parent);
				Assert.Equal(7, phone.FileSystem.ReadObject<int>("count.dat"));
			}
		}

		[Fact]
		public void Reading_an_object_that_is_not_there_gives_nothing_and_a_given_object_is_filled_in_place()
		{
			using (Phone phone = new Phone())
			{
				Assert.Null(phone.FileSystem.ReadObject<Profile>("none.dat"));
				Assert.Equal(0, phone.FileSystem.ReadObject<int>("none.dat"));
				Profile kept = new Profile { Name = "kept" };
				phone.FileSystem.ReadObject("none.dat", typeof(Profile), kept);
				Assert.Equal("kept", kept.Name);

				phone.FileSystem.WriteObject("profile.dat", new Profile { Name = "read", Count = 2 });
				phone.FileSystem.ReadObject("profile.dat", typeof(Profile), kept);
				Assert.Equal("read", kept.Name);
				Assert.Equal(2, kept.Count);
				// A smaller object written over a bigger one replaces it.
				phone.FileSystem.WriteObject("profile.dat", 1);
				Assert.Equal(1, phone.FileSystem.ReadObject<int>("profile.dat"));
			}
		}

		[Fact]
		public void The_phone_lists_folders_before_files_and_deletes_a_file_once()
		{
			using (Phone phone = new Phone())
			{
				Assert.True(phone.FileSystem.CreateDirectory("DCIM/Camera"));
				Assert.True(phone.FileSystem.CreateDirectory("DCIM/Camera"));
				File.WriteAllBytes(phone.PathOf("DCIM/a.jpg"), new byte[10]);

				IFileSystemEntry[] entries = phone.FileSystem.GetEntryInfos("DCIM");
				Assert.Equal(new[] { "DCIM/Camera", "DCIM/a.jpg" }, entries.Select(e => e.Path));
				Assert.Equal(new[] { true, false }, entries.Select(e => e.IsDirectory));
				Assert.Equal(new[] { "Camera" }, phone.FileSystem.GetDirectoryInfos("DCIM").Select(e => e.Name));
				Assert.Equal(new[] { "a.jpg" }, phone.FileSystem.GetFiles("/DCIM").Select(e => e.Name));
				Assert.Equal(10L, phone.FileSystem.GetFileInfo("DCIM/a.jpg").Size);
				Assert.Equal(10L, phone.FileSystem.GetFileSize("DCIM/a.jpg"));
				// The phone's device.ini is not one of its files.
				Assert.Empty(phone.FileSystem.GetFiles(""));

				Assert.True(phone.FileSystem.FileExists("DCIM/a.jpg"));
				Assert.True(phone.FileSystem.DeleteFile("DCIM/a.jpg"));
				Assert.False(phone.FileSystem.FileExists("DCIM/a.jpg"));
				Assert.False(phone.FileSystem.DeleteFile("DCIM/a.jpg"));
			}
		}

		[Fact]
		public void A_folder_that_cannot_be_made_is_reported_not_thrown()
		{
			using (Phone phone = new Phone())
			{
				File.WriteAllBytes(phone.PathOf("a.jpg"), new byte[1]);

				Assert.False(phone.FileSystem.CreateDirectory("a.jpg/b"));
			}
		}

		[Fact]
		public void Clearing_the_tasks_stops_those_still_queued_and_lets_the_running_one_end()
		{
			using (Phone phone = new Phone())
			{
				Source first = new Source(1000);
				first.Gate.Reset();
				List<KeyValuePair<int, AKK>> ends = new List<KeyValuePair<int, AKK>>();
				MMK running = phone.FileSystem.SaveFileAsync("1.bin", first, (sender, e) => ends.Add(new KeyValuePair<int, AKK>(1, e.State)), null);
				MMK queued = phone.FileSystem.SaveFileAsync("2.bin", new Source(1000), (sender, e) => ends.Add(new KeyValuePair<int, AKK>(2, e.State)), null);
				Assert.True(first.Opening.WaitOne(5000));

				phone.FileSystem.ClearTasks();
				Assert.False(queued.FE());
				first.Gate.Set();

				Assert.True(running.FE());
				Assert.Equal(new[] { new KeyValuePair<int, AKK>(2, AKK.Stopped), new KeyValuePair<int, AKK>(1, AKK.Success) }, ends);
				Assert.True(File.Exists(phone.PathOf("1.bin")));
				Assert.False(File.Exists(phone.PathOf("2.bin")));
			}
		}

		[Fact]
		public void A_stop_asked_during_a_save_ends_the_copy_between_chunks()
		{
			using (Phone phone = new Phone())
			{
				Source source = new Source(100000);
				source.Gate.Reset();
				MMK save = phone.FileSystem.SaveFileAsync("a.bin", source, null, null);
				((NMK)save).ZE += (sender, e) => save.AB();
				source.Gate.Set();

				save.FE();
				Assert.Equal(25000L, new FileInfo(phone.PathOf("a.bin")).Length);
			}
		}
	}
}
