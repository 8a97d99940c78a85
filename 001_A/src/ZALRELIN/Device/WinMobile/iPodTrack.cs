using System;
using System.IO;
using ZALRELIN.Device;
using ZALRELIN.Device.Ipod;
namespace ZALRELIN.Device.WinMobile
{
	/// <summary>
	/// A track as seen through one playlist. Loading creates a separate instance for each playlist
	/// that lists the same record.
	/// </summary>
	internal class iPodTrack : DataItemBase<iPodTrack.Key>, IPlaylistEntry, IMediaItem, IMediaFile, IMediaMetadata, IMediaTags, IDirty, ICheckable, IThumbnailSource, IResources, IStreamSource
	{
		private iPodPlaylist m_playlist;
		private iPodTrack.TransferAsyncResult m_pendingTransfer;
		/// <summary>
		/// Full rights by default. Tracks built from a local path also carry Local until they are
		/// stored.
		/// </summary>
		private ItemFlags m_flags = ItemFlags.Deletable | ItemFlags.Renamable | ItemFlags.Editable | ItemFlags.Readable | ItemFlags.Writable;
		public iPodTrack(iPodTrackRecord record)
		{
			this.data = new iPodTrack.Key(record);
		}
		public iPodTrack(long id, string path, MediaCategoryType category, DateTime dateCreated)
		{
			this.data.id = id;
			this.data.title = System.IO.Path.GetFileNameWithoutExtension(path);
			this.data.fileName = System.IO.Path.GetFileName(path);
			// Unlike the record-based key, this keeps the leading dot of the extension.
			this.data.extension = System.IO.Path.GetExtension(path);
			this.data.path = path;
			this.data.dateCreated = dateCreated;
			this.data.category = category;
			this.m_flags |= ItemFlags.Local;
		}
		internal void Update(iPodTrackRecord record)
		{
			this.data = new iPodTrack.Key(record);
			// After the record comes back from the device, the key is replaced and the track is no
			// longer Local.
			this.m_flags &= ~ItemFlags.Local;
		}
		public void ClearLocal()
		{
			this.m_flags &= ~ItemFlags.Local;
		}
		public IAsyncResult BeginCommit(ItemActionCallback callback, object state)
		{
			AsyncAction asyncAction = this.CreateCommitAction(callback, state);
			this.Adapter.Actions.BeginInvoke(asyncAction);
			return asyncAction;
		}
		internal AsyncAction CreateCommitAction(ItemActionCallback callback, object state)
		{
			// Adding is set by BeginUpload. The commit reuses that pending upload and only
			// attaches the callback, so the track is not added twice.
			if ((this.m_flags & ItemFlags.Adding) == ItemFlags.Adding)
			{
				this.m_pendingTransfer.Callback = callback;
				return this.m_pendingTransfer;
			}
			iPodTrack.TransferAsyncResult transferAsyncResult = new iPodTrack.TransferAsyncResult(this, callback, state);
			return transferAsyncResult;
		}
		public IAsyncResult BeginUpload(IDataSource source, AsyncCallback callback, object state)
		{
			if ((this.m_flags & ItemFlags.Adding) == ItemFlags.Adding)
			{
				// A second upload while one is pending returns null and starts nothing.
				return null;
			}
			this.m_flags |= ItemFlags.Adding;
			this.m_pendingTransfer = new iPodTrack.TransferAsyncResult(this, source, callback, state);
			this.Adapter.Actions.BeginInvoke(this.m_pendingTransfer);
			return this.m_pendingTransfer;
		}
		public IAsyncResult BeginGetThumbnail(IDataSink target, System.Drawing.Size size, AsyncCallback callback, object state)
		{
			iPodTrack.ThumbnailAsyncResult thumbnailAsyncResult = new iPodTrack.ThumbnailAsyncResult(this, target, callback, state);
			thumbnailAsyncResult.m_size = size;
			this.Adapter.Database.BeginInvoke(thumbnailAsyncResult);
			return thumbnailAsyncResult;
		}
		public IAsyncResult BeginReplace(IDataSource source, AsyncCallback callback, object state)
		{
			throw new NotSupportedException();
		}
		public IAsyncResult BeginCopyTo(IDataSink target, AsyncCallback callback, object state)
		{
			return FileCopy.BeginCopy(this.Adapter.Database.Connection.FileService, this.Path, target, callback, state);
		}
		public Stream OpenStream(StreamMode mode, FileOptions options)
		{
			return this.Adapter.Database.FileSystem.OpenFile(this.Path, mode, options);
		}
		public void Remove()
		{
			base.Delete();
		}
		protected string GetTag(TagKey key)
		{
			// Tracks without a record, such as local ones, return empty tags, and SetTag ignores
			// writes to them.
			if (this.data.record != null)
			{
				string value;
				if (this.data.record.Tags.TryGetValue(key, out value))
				{
					return value;
				}
			}
			return string.Empty;
		}
		protected void SetTag(TagKey key, string value)
		{
			if (this.data.record != null)
			{
				this.data.record.Tags[key] = value;
			}
		}
		object IResources.ID
		{
			get
			{
				return this.data.id;
			}
		}
		public long ID
		{
			get
			{
				return this.data.id;
			}
		}
		public string Title
		{
			get
			{
				return this.data.title;
			}
			set
			{
				this.data.title = value;
			}
		}
		public string FileName
		{
			get
			{
				return this.data.fileName;
			}
		}
		public string Extension
		{
			get
			{
				return this.data.extension;
			}
		}
		public string Path
		{
			get
			{
				return this.data.path;
			}
		}
		public long Size
		{
			get
			{
				return this.data.size;
			}
		}
		public DateTime DateCreated
		{
			get
			{
				return this.data.dateCreated;
			}
		}
		public DateTime DateModified
		{
			get
			{
				return this.data.dateModified;
			}
		}
		public double Duration
		{
			get
			{
				return this.data.duration;
			}
		}
		public System.Drawing.Size Dimensions
		{
			get
			{
				return this.data.dimensions;
			}
		}
		public MediaSource Source
		{
			get
			{
				return this.data.source;
			}
		}
		public ZALRELIN.Device.MediaType MediaType
		{
			get
			{
				return this.data.mediaType;
			}
		}
		public ItemFlags Flags
		{
			get
			{
				return this.m_flags;
			}
		}
		public string Description
		{
			get
			{
				return string.Empty;
			}
		}
		public string Album
		{
			get
			{
				return this.GetTag(TagKey.Album);
			}
			set
			{
				this.SetTag(TagKey.Album, value);
			}
		}
		public string Artist
		{
			get
			{
				return this.GetTag(TagKey.Artist);
			}
			set
			{
				this.SetTag(TagKey.Artist, value);
			}
		}
		public string Genre
		{
			get
			{
				return this.GetTag(TagKey.Genre);
			}
			set
			{
				this.SetTag(TagKey.Genre, value);
			}
		}
		public int Rating
		{
			get
			{
				// Reads 0 and ignores writes when there is no record.
				if (this.data.record == null)
				{
					return 0;
				}
				return this.data.record.Rating;
			}
			set
			{
				if (this.data.record != null)
				{
					this.data.record.Rating = value;
				}
			}
		}
		public MediaCategoryType MediaCategory
		{
			get
			{
				return this.data.category;
			}
		}
		public iPodPlaylist Playlist
		{
			get
			{
				return this.m_playlist;
			}
			internal set
			{
				this.m_playlist = value;
			}
		}
		public iPodMusicLibraryAdapter Adapter
		{
			get
			{
				// Requires Playlist to be set. Otherwise this throws NullReferenceException.
				return this.m_playlist.Adapter;
			}
		}
		public class Key : ItemKeyBase
		{
			public long id;
			public string title;
			public string fileName;
			public string extension;
			public string path;
			public long size;
			public DateTime dateCreated;
			public DateTime dateModified;
			public double duration;
			public System.Drawing.Size dimensions;
			public MediaSource source;
			internal iPodTrackRecord record;
			public ZALRELIN.Device.MediaType mediaType = ZALRELIN.Device.MediaType.Music;
			public MediaCategoryType category = MediaCategoryType.Music;
			public Key()
			{
			}
			public Key(iPodTrackRecord record)
			{
				this.id = record.ID;
				this.title = record.Title;
				this.path = record.Path;
				this.fileName = System.IO.Path.GetFileName(this.path);
				string extension = System.IO.Path.GetExtension(this.path);
				// For example "song.mp3" gives "mp3", with no dot.
				this.extension = extension.TrimStart(new char[] { '.' });
				this.size = record.Size;
				// The record stores milliseconds, so 215000 becomes 215.0 seconds. ToRecord
				// multiplies back and truncates.
				this.duration = (double)record.Duration / 1000d;
				this.dimensions = record.Dimensions;
				this.source = MediaSource.Device;
				this.dateCreated = record.DateCreated;
				this.record = record;
				this.category = CategoryConverter.FromDevice(record.Category);
			}
			/// <summary>
			/// Only id, path, size, duration, dimensions and creation date are copied into the
			/// record.
			/// </summary>
			public iPodTrackRecord ToRecord(DataItemState state)
			{
				iPodTrackRecord trackRecord = new iPodTrackRecord();
				trackRecord.ID = this.id;
				trackRecord.Path = this.path;
				trackRecord.Size = this.size;
				trackRecord.Duration = (long)(this.duration * 1000d);
				trackRecord.Dimensions = this.dimensions;
				trackRecord.DateCreated = this.dateCreated;
				return trackRecord;
			}
		}
		public class TransferAsyncResult : ActionAsyncResult
		{
			private iPodTrack m_track;
			private IDataSource m_source;
			private ItemActionCallback m_callback;
			private ActionOperation m_operation;
			/// <summary>
			/// The upload form reports through the AsyncCallback. The commit form below reports
			/// through the ItemActionCallback.
			/// </summary>
			public TransferAsyncResult(iPodTrack track, IDataSource source, AsyncCallback callback, object state) : base(track, state, callback)
			{
				if (track == null || source == null)
				{
					throw new ArgumentNullException();
				}
				this.m_track = track;
				this.m_source = source;
			}
			public TransferAsyncResult(iPodTrack track, ItemActionCallback callback, object state) : base(state)
			{
				if (track == null)
				{
					throw new ArgumentNullException(StringTable.Get(1030));
				}
				this.m_track = track;
				this.m_callback = callback;
			}
			protected override void ActionBody()
			{
				// Preset to success. Only a failed DeleteTrack or UpdateTrack changes it.
				base.Status = ActionStatus.Succeeded;
				iPodDatabase database = this.m_track.Adapter.Database;
				database.BeginUpdate();
				switch (this.m_track.ItemState)
				{
				case DataItemState.Added:
					database.AddTrack(this.m_track.ID, this.m_track.Title, this.m_track.FileName, this.m_track.Path, this.m_source, CategoryConverter.ToDevice(this.m_track.MediaCategory), this);
					break;
				case DataItemState.Deleted:
					// ID 0 means the track was never stored, so the delete succeeds without a
					// database call.
					if (this.m_track.ID != 0L)
					{
						if (!database.DeleteTrack(this.m_track.ID, this))
						{
							base.ErrorMessage = StringTable.Get(69184);
							base.Status = ActionStatus.Failed;
						}
					}
					this.m_operation = ActionOperation.Delete;
					break;
				case DataItemState.Modified:
					if (this.m_track.ID != 0L)
					{
						if (!database.UpdateTrack(this.m_track.data.ToRecord(this.m_track.ItemState), this))
						{
							base.ErrorMessage = StringTable.Get(69184);
							base.Status = ActionStatus.Failed;
						}
					}
					this.m_operation = ActionOperation.Update;
					break;
				default:
					base.Complete();
					break;
				}
				database.EndUpdate();
			}
			private iPodDatabase GetDatabase()
			{
				iPodDatabase database = this.m_track.Playlist.Adapter.Database;
				return database;
			}
			protected override void OnAllActionsCompleted(EventArgs e)
			{
				// Cleared on every outcome, so another upload can start after a failure.
				this.m_track.m_flags &= ~(ItemFlags.Local | ItemFlags.Adding);
				if (base.Status == ActionStatus.Succeeded)
				{
					if (this.m_track.ItemState == DataItemState.Added)
					{
						// A newly added track is looked up again so that its key takes the values
						// stored on the device.
						iPodDatabase database = this.GetDatabase();
						long trackId;
						database.FindTrack(this.m_track.ID, CategoryConverter.ToDevice(this.m_track.MediaCategory), out trackId);
						iPodTrackRecord record = database.GetTrack(trackId);
						if (record != null)
						{
							this.m_track.Update(record);
						}
					}
					this.m_track.AcceptChanges();
				}
				if (this.m_callback != null)
				{
					this.m_callback(this, new ItemActionEventArgs(base.AsyncState, this, base.Status, 0, base.ErrorMessage, this.m_operation));
				}
				base.OnAllActionsCompleted(e);
			}
			public ItemActionCallback Callback
			{
				get
				{
					return this.m_callback;
				}
				set
				{
					this.m_callback = value;
				}
			}
		}
		private class ThumbnailAsyncResult : ActionAsyncResult
		{
			private iPodTrack m_track;
			private IDataSink m_target;
			internal System.Drawing.Size m_size;
			public ThumbnailAsyncResult(iPodTrack track, IDataSink target, AsyncCallback callback, object state) : base(track, state, callback)
			{
				if (track == null || target == null)
				{
					throw new ArgumentNullException();
				}
				this.m_track = track;
				this.m_target = target;
			}
			protected override void ActionBody()
			{
				// The requested size limits the width and height of the artwork.
				this.m_track.Adapter.Database.GetArtwork(this.m_track.ID, this.m_target, this.m_size.Width, this.m_size.Height, this);
			}
		}
	}
}
