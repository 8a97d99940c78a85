// Part of the Android phone's stand-in (see AndroidPhone.cs): its media library (LMH.PB), the
// photos (DCIM, Pictures) and songs and videos (Music) of its folder, as 006_A's media items over
// its file system, read anew at each load. A file copied in is written at once, a picture to DCIM
// and the rest to Music; its playlists (SI) are the .m3u files in Playlists, the path of a file on
// the phone a line, written when the library or the playlist is saved.
using System;
using System.Collections;
using System.IO;
using A;
using ZALRELIN.Device;

namespace Android
{
	internal sealed class AndroidMedia : VNH, YMH, WJK, UJK, QJK, TJK, FJH, EJH, IJH
	{
		internal const string Playlists = "Playlists";
		private static readonly string[] Folders = { "Music", "DCIM", "Pictures" };
		private static readonly string[] Extensions = { ".jpg", ".jpeg", ".png", ".mp3", ".m4a", ".mp4" };

		private readonly AndroidPhone phone;
		private readonly Files files;
		private readonly Lists lists;
		private RJK syncState;
		private int syncVersion;

		public AndroidMedia(AndroidPhone phone)
		{
			this.phone = phone;
			this.files = new Files(this);
			this.lists = new Lists(this);
		}

		private MobileFileSystem FileSystem
		{
			get { return this.phone.FileSystem; }
		}

		public WNH KL
		{
			get { return this.files; }
		}

		public LNH SI
		{
			get { return this.lists; }
		}

		public YNH UI
		{
			get { return null; }
		}

		public YNH VI
		{
			get { return null; }
		}

		public YNH WI
		{
			get { return null; }
		}

		public string[] GB
		{
			get { return (string[])Extensions.Clone(); }
		}

		public OIH HB
		{
			get { return MYH.AB(UFE.Android); }
		}

		public JJH IB
		{
			get { return JJH.None; }
		}

		/// <summary>Saved as a whole: the files are written as they come, the playlists with the library.</summary>
		public VJK OB
		{
			get { return VJK.SaveLibrary; }
		}

		public RJK SyncState
		{
			get { return this.syncState; }
		}

		public int SyncVersion
		{
			get { return this.syncVersion; }
		}

		public SJK PB
		{
			get { return SJK.Phone; }
		}

		/// <summary>Loads the files of the media folders and the playlists.</summary>
		public MMK KB(BKK callback, object state)
		{
			return Run(this.Load, callback, state);
		}

		/// <summary>Clears the library: its files and playlists leave the phone, then it is loaded anew.</summary>
		public MMK AB(BKK callback, object state)
		{
			return Run((task, unused) =>
			{
				this.Load(task, null);
				foreach (AndroidFile file in this.files)
				{
					this.FileSystem.DeleteFile(file.Path);
				}
				foreach (AndroidPlaylist playlist in this.lists)
				{
					this.FileSystem.DeleteFile(playlist.Path);
				}
				return this.Load(task, null);
			}, callback, state);
		}

		/// <summary>A load or reload loads once; a save (3, as 009_A asks when the phone is cleared first) clears it.</summary>
		public MMK BB(ZMH request, BKK callback, object state)
		{
			switch (request)
			{
				case ZMH.Load:
				case ZMH.Reload:
					return this.syncState == RJK.Completed ? new GMK(true, callback, state) : this.KB(callback, state);
				case ZMH.Save:
					return this.AB(callback, state);
			}
			throw new ArgumentOutOfRangeException("request");
		}

		public MMK CB(ZMH request, BKK callback, object state)
		{
			return null;
		}

		public MMK LB(BKK callback, object state)
		{
			return this.LB(callback, null, state);
		}

		/// <summary>Saves the library: the files taken out of it leave the phone, the playlists are written.</summary>
		public MMK LB(BKK callback, DKK itemCallback, object state)
		{
			return Run((task, unused) =>
			{
				foreach (AndroidFile file in this.files.GetChanges())
				{
					if (file.BU == YVD.Deleted)
					{
						this.FileSystem.DeleteFile(file.Path);
					}
				}
				this.files.AcceptChanges();
				return this.lists.Save();
			}, callback, state);
		}

		private bool Load(RLK task, object state)
		{
			lock (this.files)
			{
				this.syncState = RJK.Synchronizing;
				this.files.ListClear();
				foreach (string folder in Folders)
				{
					this.LoadFolder(folder);
				}
				this.files.AcceptChanges();
				this.lists.Load();
				this.syncState = RJK.Completed;
				this.syncVersion++;
			}
			return true;
		}

		private void LoadFolder(string folder)
		{
			if (!Directory.Exists(Path.Combine(this.phone.Phone.WC, folder)))
			{
				return;
			}
			foreach (IFileSystemEntry entry in this.FileSystem.GetFiles(folder))
			{
				if (JUI.I(Extensions, entry.Name))
				{
					this.files.ListAdd(new AndroidFile(this.FileSystem, entry.Path, entry.Size));
				}
			}
			foreach (IFileSystemEntry entry in this.FileSystem.GetDirectoryInfos(folder))
			{
				this.LoadFolder(entry.Path);
			}
		}

		internal static RLK Run(DLK work, BKK callback, object state)
		{
			RLK task = new RLK(work, null, callback, state);
			task.FB();
			return task;
		}

		/// <summary>The library's files, found by their path on the phone.</summary>
		private sealed class Files : DataItemList<AndroidFile, XNH>, WNH
		{
			private readonly AndroidMedia library;

			public Files(AndroidMedia library)
			{
				this.library = library;
			}

			public XNH UD(object id)
			{
				foreach (AndroidFile file in this)
				{
					if (file.Path == (string)id)
					{
						return file;
					}
				}
				return null;
			}

			/// <summary>A file of the name given, to be copied in: a picture goes to DCIM, the rest to Music.</summary>
			public XNH JB(string name, MediaCategoryType category)
			{
				string folder = AndroidFile.TypeOf(name) == MediaType.Picture ? "DCIM" : "Music";
				this.library.FileSystem.CreateDirectory(folder);
				AndroidFile file = new AndroidFile(this.library.FileSystem, folder + "/" + name, 0);
				this.Add(file);
				return file;
			}

			public bool TL(XNH item)
			{
				return this.Contains(item);
			}

			public bool UL(XNH item)
			{
				return this.Remove(item);
			}
		}

		/// <summary>The playlists, found by their title.</summary>
		private sealed class Lists : DataItemList<AndroidPlaylist, MNH>, LNH, QJK, WJK, UJK
		{
			private readonly AndroidMedia library;

			public Lists(AndroidMedia library)
			{
				this.library = library;
			}

			public MNH UD(object id)
			{
				foreach (AndroidPlaylist playlist in this)
				{
					if (string.Compare(playlist.Title, (string)id, true) == 0)
					{
						return playlist;
					}
				}
				return null;
			}

			public MNH JB(string name)
			{
				AndroidPlaylist playlist = new AndroidPlaylist(this.library.FileSystem, name, new string[0]);
				this.Add(playlist);
				return playlist;
			}

			public bool TL(MNH playlist)
			{
				return this.Contains(playlist);
			}

			public bool UL(MNH playlist)
			{
				return this.Remove(playlist);
			}

			public RJK SyncState
			{
				get { return this.library.SyncState; }
			}

			public int SyncVersion
			{
				get { return this.library.SyncVersion; }
			}

			public SJK PB
			{
				get { return SJK.Phone; }
			}

			public VJK OB
			{
				get { return VJK.SaveLibrary; }
			}

			public MMK KB(BKK callback, object state)
			{
				return this.library.KB(callback, state);
			}

			public MMK LB(BKK callback, DKK itemCallback, object state)
			{
				return Run((task, unused) => this.Save(), callback, state);
			}

			internal void Load()
			{
				this.ListClear();
				if (Directory.Exists(Path.Combine(this.library.phone.Phone.WC, Playlists)))
				{
					foreach (IFileSystemEntry entry in this.library.FileSystem.GetFiles(Playlists))
					{
						using (StreamReader reader = new StreamReader(this.library.FileSystem.OpenFile(entry.Path, PUK.Read, FileOptions.None)))
						{
							this.ListAdd(new AndroidPlaylist(this.library.FileSystem, Path.GetFileNameWithoutExtension(entry.Name),
								reader.ReadToEnd().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)));
						}
					}
				}
				this.AcceptChanges();
			}

			/// <summary>Writes the playlists changed and deletes those taken out.</summary>
			internal bool Save()
			{
				foreach (AndroidPlaylist playlist in this.GetChanges())
				{
					if (playlist.BU == YVD.Deleted)
					{
						this.library.FileSystem.DeleteFile(playlist.Path);
					}
					else
					{
						playlist.Write();
					}
				}
				this.AcceptChanges();
				return true;
			}
		}
	}

	/// <summary>A photo, song or video of the phone, on 006_A's media item: known by its path.</summary>
	internal sealed class AndroidFile : MobileMediaEntryItem<MediaItemEntry>, XNH, RNH, WIH, DNH, YJK
	{
		private readonly MobileFileSystem fileSystem;

		public AndroidFile(MobileFileSystem fileSystem, string path, long size)
			: base(path, MediaCategoryType.None)
		{
			this.fileSystem = fileSystem;
			this.BaseData.Size = size;
			this.BaseData.MediaType = TypeOf(path);
			this.BaseData.Category = this.MediaType == MediaType.Picture ? MediaCategoryType.Photo : MediaCategoryType.Music;
			this.BaseData.MimeType = RUK.Z(this.Extension);
		}

		/// <summary>A picture, a video or (any other) music, by the file's extension.</summary>
		internal static MediaType TypeOf(string path)
		{
			string type = RUK.Z(System.IO.Path.GetExtension(path).TrimStart('.'));
			return type.StartsWith("image/") ? MediaType.Picture : type.StartsWith("video/") ? MediaType.Video : MediaType.Music;
		}

		public override MobileFileSystem FileSystem
		{
			get { return this.fileSystem; }
		}

		object DNH.WC
		{
			get { return this.Path; }
		}

		string WIH.GC
		{
			get { return this.Title; }
		}

		long WIH.SC
		{
			get { return this.Size; }
		}

		MediaType WIH.AD
		{
			get { return this.MediaType; }
		}

		MediaCategoryType YIH.TK
		{
			get { return this.Category; }
		}

		MMK YIH.WB(ZYJ source, BKK callback, object state)
		{
			return this.SaveFileAsync(source, callback, state);
		}

		MMK YJK.LB(DKK callback, object state)
		{
			return this.Commit(callback, state);
		}
	}

	/// <summary>A playlist of the phone: an .m3u file in Playlists of the paths of its files.</summary>
	internal sealed class AndroidPlaylist : VVD<AndroidPlaylist.Record>, MNH, NJH, YJK
	{
		private readonly MobileFileSystem fileSystem;

		public AndroidPlaylist(MobileFileSystem fileSystem, string title, string[] paths)
		{
			this.fileSystem = fileSystem;
			this.AQ.Title = title;
			this.AQ.Paths.AddRange(paths);
		}

		public string Title
		{
			get { return this.AQ.Title; }
		}

		public QJH Category
		{
			get { return QJH.Audio; }
		}

		internal string Path
		{
			get { return AndroidMedia.Playlists + "/" + this.Title + ".m3u"; }
		}

		public PNH IT
		{
			get { return new Entries(this); }
		}

		public MMK LB(DKK callback, object state)
		{
			return AndroidMedia.Run((self, unused) => this.Write(), null, state);
		}

		internal bool Write()
		{
			this.fileSystem.CreateDirectory(AndroidMedia.Playlists);
			using (StreamWriter writer = new StreamWriter(this.fileSystem.OpenFile(this.Path, PUK.Write, FileOptions.None)))
			{
				foreach (string path in this.AQ.Paths)
				{
					writer.WriteLine(path);
				}
			}
			this.YQ();
			return true;
		}

		internal sealed class Record : ICloneable
		{
			public string Title;
			public System.Collections.Generic.List<string> Paths = new System.Collections.Generic.List<string>();

			public object Clone()
			{
				Record copy = new Record { Title = this.Title };
				copy.Paths.AddRange(this.Paths);
				return copy;
			}
		}

		/// <summary>The playlist's files, by their path; an entry added or taken out changes the playlist.</summary>
		private sealed class Entries : PNH
		{
			private readonly AndroidPlaylist playlist;

			public Entries(AndroidPlaylist playlist)
			{
				this.playlist = playlist;
			}

			public NNH JB(object id)
			{
				this.playlist.AQ.Paths.Add((string)id);
				this.playlist.XT();
				return new Entry(id);
			}

			public bool TL(NNH entry)
			{
				return this.playlist.AQ.Paths.Contains((string)entry.OJ);
			}

			public void Clear()
			{
				this.playlist.AQ.Paths.Clear();
				this.playlist.XT();
			}

			public bool UL(NNH entry)
			{
				this.playlist.XT();
				return this.playlist.AQ.Paths.Remove((string)entry.OJ);
			}

			public void RemoveAt(int index)
			{
				this.playlist.AQ.Paths.RemoveAt(index);
				this.playlist.XT();
			}

			public NNH this[int index]
			{
				get { return new Entry(this.playlist.AQ.Paths[index]); }
			}

			public IEnumerator GetEnumerator()
			{
				foreach (string path in this.playlist.AQ.Paths.ToArray())
				{
					yield return new Entry(path);
				}
			}
		}

		private sealed class Entry : NNH
		{
			private readonly object id;

			public Entry(object id)
			{
				this.id = id;
			}

			public object OJ
			{
				get { return this.id; }
			}
		}
	}
}
