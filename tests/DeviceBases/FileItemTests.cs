using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using A;
using ZALRELIN.Device;
using Xunit;

namespace Tests.DeviceBases
{
	/// <summary>006_A's file items on a phone: their transfers, thumbnails, commits and what they take from another item.</summary>
	public class FileItemTests
	{
		private sealed class Folder : MobileRemoteDataItem<RemotePathItemEntry>
		{
			private readonly MobileFileSystem fileSystem;

			public Folder(MobileFileSystem fileSystem, string path)
				: base(path, CatalogCategory.Album)
			{
				this.fileSystem = fileSystem;
			}

			protected override MobileFileSystem FileSystem
			{
				get { return this.fileSystem; }
			}
		}

		private sealed class Category : MobileRemoveableDataItem<CategoryItemEntryBase>
		{
			public Category(string title)
				: base(title, CatalogCategory.Album)
			{
			}

			protected override MobileFileSystem FileSystem
			{
				get { return null; }
			}
		}

		/// <summary>What another phone's item tells of its file.</summary>
		private sealed class Info : IFileItemInfo, ICategoryInfo, IMediaInfo
		{
			public string Path { get; set; }
			public long Size { get; set; }
			public MediaType MediaType { get; set; }
			public string Extension { get; set; }
			public DateTime AddedTime { get; set; }
			public DateTime ModifiedTime { get; set; }
			public MediaCategoryType Category { get; set; }
			public double Duration { get; set; }
			public string Artist { get; set; }
			public string Album { get; set; }
			public string Genre { get; set; }
			public int Year { get; set; }
		}

		[Fact]
		public void A_song_saved_through_its_item_is_read_and_copied_out_as_the_Core_file_item()
		{
			using (Phone phone = new Phone())
			{
				Directory.CreateDirectory(phone.PathOf("Music"));
				Song song = new Song(phone.FileSystem, "Music/a.mp3");
				Source source = new Source(3000);

				Assert.True(song.SaveFileAsync(source, null, null).FE());
				Assert.Equal(3000L, song.Size);
				using (Stream stream = song.OpenFile(PUK.Read, FileOptions.None))
				{
					Assert.Equal(source.Bytes, new BinaryReader(stream).ReadBytes(5000));
				}

				XIH file = song;
				Target target = new Target();
				Assert.True(file.EC(target, null, null).FE());
				Assert.Equal(source.Bytes, target.Bytes);
				Assert.Equal(new[] { "a.mp3", "mp3", "Music/a.mp3" }, new[] { file.JC, file.LC, file.NC });
				Assert.Equal(CJH.Internal, file.CD);
			}
		}

		[Fact]
		public void A_thumbnail_imported_into_an_item_exports_again_and_none_exports_nothing()
		{
			Song song = new Song(null, "a.mp3");
			Target none = new Target();
			Assert.False(song.ExportThumbnailAsync(none, new Size(64, 64), null, null).FE());

			Source picture = new Source(300);
			Assert.True(song.ImportThumbnailAsync(picture, null, null).FE());
			Target target = new Target();
			Assert.True(song.ExportThumbnailAsync(target, new Size(64, 64), null, null).FE());

			Assert.Equal(picture.Bytes, target.Bytes);
			Assert.Empty(none.Bytes);
			Assert.False(song.ImportThumbnailAsync(new Source(0), null, null).FE());
		}

		[Fact]
		public void Committing_a_new_folder_makes_it_on_the_phone_and_accepts_it()
		{
			using (Phone phone = new Phone())
			{
				Folder folder = new Folder(phone.FileSystem, "/Music/Pop");
				List<EKK> heard = new List<EKK>();
				object owner = new object();

				MMK commit = folder.Commit((sender, e) => heard.Add(e), owner);

				Assert.True(commit.FE());
				Assert.True(Directory.Exists(phone.PathOf("Music/Pop")));
				Assert.Equal(YVD.Unchanged, folder.State);
				EKK e0 = Assert.Single(heard);
				Assert.Same(folder, e0.Item);
				Assert.Same(owner, e0.UserState);
				Assert.Equal(FKK.I, e0.Kind);
				Assert.Equal(AKK.Success, e0.IB);
				Assert.Equal("Pop", folder.Title);
				Assert.Equal("Music/Pop", folder.Path);
			}
		}

		[Fact]
		public void A_commit_that_fails_leaves_the_item_new()
		{
			using (Phone phone = new Phone())
			{
				File.WriteAllBytes(phone.PathOf("a.jpg"), new byte[1]);
				Folder folder = new Folder(phone.FileSystem, "a.jpg/b");
				Category category = new Category("Pop");

				Assert.False(folder.Commit(null, null).FE());
				Assert.False(category.Commit(null, null).FE());

				Assert.Equal(YVD.Added, folder.State);
				Assert.Equal(YVD.Added, category.State);
			}
		}

		[Fact]
		public void Committing_a_deleted_item_reports_the_delete_and_lets_the_item_go()
		{
			Song song = new Song(null, "a.mp3");
			song.AcceptChanges();
			song.WT();
			List<FKK> kinds = new List<FKK>();

			Assert.True(song.Commit((sender, e) => kinds.Add(e.Kind), null).FE());

			Assert.Equal(FKK.J, Assert.Single(kinds));
			Assert.Equal(YVD.Detached, song.State);
		}

		[Fact]
		public void An_item_takes_the_file_category_and_tags_of_another_and_keeps_its_times_where_those_are_unknown()
		{
			Song song = new Song(null, "Music/a.mp3");
			DateTime added = song.AddedTime;
			DateTime modified = new DateTime(2019, 5, 6, 7, 8, 9, DateTimeKind.Local);
			Info info = new Info
			{
				Size = 42, MediaType = MediaType.Music, Extension = "m4a", AddedTime = DateTime.MinValue, ModifiedTime = modified,
				Category = MediaCategoryType.Podcast, Duration = 61.5, Artist = "artist", Album = "album", Genre = "genre", Year = 1999,
			};

			song.FromFileData(info);

			Assert.Equal(42L, song.Size);
			Assert.Equal(MediaType.Music, song.MediaType);
			Assert.Equal("m4a", song.Extension);
			Assert.Equal(added, song.AddedTime);
			Assert.Equal(modified, song.ModifiedTime);
			Assert.Equal(MediaCategoryType.Podcast, song.Category);
			Assert.Equal(new object[] { 61.5, "artist", "album", "genre", 1999 }, new object[] { song.Duration, song.Artist, song.Album, song.Genre, song.Year });
			Assert.Equal("a", song.Title);
			Assert.Equal("a.mp3", song.FileName);
		}
	}
}
