using System;
using ZALRELIN.Device;
using ZALRELIN.Device.Ipod;
namespace ZALRELIN.Device.WinMobile
{
	/// <summary>
	/// Music side of the device. It loads the library and the user playlists into m_playlists,
	/// commits changed playlists, and clears all music tracks.
	/// </summary>
	internal class iPodMusicLibraryAdapter : iPodMediaAdapterBase, IPlaylistProvider, ISyncProvider, IMediaAdapter, ISyncStateProvider, IDatabaseStateProvider, IThumbnailProvider, IMediaCapabilitiesProvider
	{
		internal static string[] Extensions;
		private iPodPlaylistCollection m_playlists;
		private iPodSyncState m_syncState;
		private int m_syncVersion;
		private DatabaseState m_databaseState = DatabaseState.Unknown;
		public iPodMusicLibraryAdapter(IosDevice device, IMediaStorage storage, IMediaStorage cache) : base(device, storage, cache, ZALRELIN.Device.MediaType.Music)
		{
			this.m_playlists = new iPodPlaylistCollection(this);
		}
		static iPodMusicLibraryAdapter()
		{
			// Filled once per process from the string table. SupportedExtensions returns this same
			// array.
			string[] extensions = new string[5];
			extensions[0] = StringTable.Get(68663);
			extensions[1] = StringTable.Get(68670);
			extensions[2] = StringTable.Get(68677);
			extensions[3] = StringTable.Get(68684);
			extensions[4] = StringTable.Get(68691);
			Extensions = extensions;
		}
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			// Database is disposed only on an explicit Dispose, after the base has released its
			// own resources.
			if (disposing)
			{
				if (base.Database != null)
				{
					base.Database.Dispose();
				}
			}
		}
		public IAsyncResult BeginLoad(AsyncCallback callback, object state)
		{
			// Set before queuing, so SyncState reads Loading as soon as the load is requested, not
			// only once it runs.
			this.m_syncState = iPodSyncState.Loading;
			iPodMusicLibraryAdapter.LoadAsyncResult loadAsyncResult = this.CreateLoadAction(callback, state);
			base.Database.BeginInvoke(loadAsyncResult);
			return loadAsyncResult;
		}
		private iPodMusicLibraryAdapter.LoadAsyncResult CreateLoadAction(AsyncCallback callback, object state)
		{
			return new iPodMusicLibraryAdapter.LoadAsyncResult(this, callback, state);
		}
		public IAsyncResult BeginCommit(AsyncCallback callback, object state)
		{
			return this.BeginCommit(callback, (ItemActionCallback)null, state);
		}
		public IAsyncResult BeginCommit(AsyncCallback callback, ItemActionCallback itemCallback, object state)
		{
			// Commits run on syncActions. Loads run on the database's own queue.
			CompositeAsyncAction compositeAsyncAction = this.CreateCommitAction(callback, itemCallback, state);
			this.syncActions.BeginInvoke(compositeAsyncAction);
			return compositeAsyncAction;
		}
		private CompositeAsyncAction CreateCommitAction(AsyncCallback callback, ItemActionCallback itemCallback, object state)
		{
			CompositeAsyncAction compositeAsyncAction = new CompositeAsyncAction(callback, state);
			compositeAsyncAction.Starting += new EventHandler(this.Action_Starting);
			compositeAsyncAction.Completed += new EventHandler(this.Action_Completed);
			// Only changed playlists are included. Each playlist's action also commits its changed
			// tracks.
			foreach (iPodPlaylist playlist in this.m_playlists.GetChanges())
			{
				compositeAsyncAction.Add(playlist.CreateCommitAction(itemCallback, state));
			}
			return compositeAsyncAction;
		}
		private void Action_Completed(object sender, EventArgs e)
		{
			base.Database.EndUpdate();
			// Incremented after every commit, whatever its status, so observers can tell that the
			// device data may have changed.
			this.m_syncVersion++;
		}
		private void Action_Starting(object sender, EventArgs e)
		{
			base.Database.BeginUpdate();
		}
		public IAsyncResult BeginDeleteAll(AsyncCallback callback, object state)
		{
			AsyncAction asyncAction;
			// When nothing is loaded yet, one composite first loads and then deletes. Only the
			// composite reports to the caller's callback.
			if (this.m_syncState == iPodSyncState.Loaded)
			{
				asyncAction = this.CreateDeleteAllAction(callback, state);
				this.syncActions.BeginInvoke(asyncAction);
				return asyncAction;
			}
			CompositeAsyncAction compositeAsyncAction = new CompositeAsyncAction(callback, state);
			compositeAsyncAction.Add(this.CreateLoadAction(null, ActionState.None));
			compositeAsyncAction.Add(this.CreateDeleteAllAction(null, ActionState.None));
			base.Actions.BeginInvoke(compositeAsyncAction);
			return compositeAsyncAction;
		}
		public AsyncAction CreateDeleteAllAction(AsyncCallback callback, object state)
		{
			iPodMusicLibraryAdapter.DeleteAllAsyncResult deleteAllAsyncResult = new iPodMusicLibraryAdapter.DeleteAllAsyncResult(this, callback, state);
			return deleteAllAsyncResult;
		}
		public IAsyncResult BeginSync(SyncOperation operation, AsyncCallback callback, object state)
		{
			switch (operation)
			{
			case SyncOperation.Load:
			case SyncOperation.Reload:
				// Reload does not force a second read. When already Loaded, both Load and Reload
				// complete at once with true.
				if (this.SyncState == iPodSyncState.Loaded)
				{
					return new CompletedAsyncResult(true, callback, state);
				}
				return this.BeginLoad(callback, state);
			case SyncOperation.Clear:
				return this.BeginDeleteAll(callback, state);
			default:
				throw new ArgumentOutOfRangeException(StringTable.Get(68648));
			}
		}
		public IAsyncResult BeginReverseSync(SyncOperation operation, AsyncCallback callback, object state)
		{
			return null;
		}
		public IPlaylistCollection Playlists
		{
			get
			{
				return this.m_playlists;
			}
		}
		/// <summary>
		/// Counts only playlists that are not User playlists, so tracks that also appear in user
		/// playlists are not counted twice.
		/// </summary>
		public int ItemCount
		{
			get
			{
				int count = 0;
				iPodPlaylist playlist;
				foreach (IPlaylist current in this.m_playlists)
				{
					playlist = (iPodPlaylist)current;
					if (playlist.Category != PlaylistCategory.User)
					{
						count += playlist.Items.Count;
					}
				}
				return count;
			}
		}
		public SyncSupport SupportedSync
		{
			get
			{
				return SyncSupport.Full;
			}
		}
		public iPodSyncState SyncState
		{
			get
			{
				return this.m_syncState;
			}
		}
		public int SyncVersion
		{
			get
			{
				return this.m_syncVersion;
			}
		}
		public DatabaseState DatabaseState
		{
			get
			{
				return this.m_databaseState;
			}
		}
		public string[] SupportedExtensions
		{
			get
			{
				return Extensions;
			}
		}
		public ThumbnailFormat Thumbnail
		{
			get
			{
				return ThumbnailHelper.GetFormat(this.device.Properties.ScreenSize, ZALRELIN.Device.MediaType.Music, ThumbnailKind.Cover);
			}
		}
		public MediaCapabilities Capabilities
		{
			get
			{
				return MediaCapabilities.Add | MediaCapabilities.Delete | MediaCapabilities.Edit | MediaCapabilities.Playlists;
			}
		}
		private class LoadAsyncResult : ActionAsyncResult
		{
			private iPodMusicLibraryAdapter m_adapter;
			public LoadAsyncResult(iPodMusicLibraryAdapter adapter, AsyncCallback callback, object state) : base(adapter, state, callback)
			{
				this.m_adapter = adapter;
			}
			protected override void ActionBody()
			{
				// Progress is reported at 10, 50 and 80. Each cancel point aborts and sets
				// NotLoaded. m_playlists keeps whatever was added up to that point.
				this.m_adapter.m_syncState = iPodSyncState.Loading;
				iPodDatabase database = this.m_adapter.Database;
				ActionStep progress = new ActionStep(this, 2);
				try
				{
					// Cleared first so that a reload does not duplicate playlists.
					this.m_adapter.m_playlists.ListClear();
					if (!((IDatabaseLoader)database).Load(progress))
					{
						progress.Abort();
						this.m_adapter.m_syncState = iPodSyncState.NotLoaded;
						return;
					}
					iPodTrackRecord[] tracks = database.GetTracks(MediaKinds.Music);
					if (ActionProgress.ReportAndCheckCanceled(progress, 10))
					{
						progress.Abort();
						this.m_adapter.m_syncState = iPodSyncState.NotLoaded;
						return;
					}
					string title = LocalizedText.Get(StringTable.Get(69670), StringTable.Get(69703));
					// The library playlist has ID 0 and lacks Deletable, so a delete commit on it
					// completes without touching the database.
					iPodPlaylist library = new iPodPlaylist(0L, title, PlaylistCategory.Library, ItemFlags.Editable | ItemFlags.Readable);
					foreach (iPodTrackRecord track in tracks)
					{
						if (track.MediaKind == MediaKinds.Music)
						{
							iPodTrack item = new iPodTrack(track);
							library.Items.ListAdd(item);
							// Accepted right after adding, so loaded items start Unchanged and are
							// not written back on the next commit.
							item.AcceptChanges();
						}
					}
					this.m_adapter.m_playlists.ListAdd(library);
					library.AcceptChanges();
					if (ActionProgress.ReportAndCheckCanceled(progress, 50))
					{
						progress.Abort();
						this.m_adapter.m_syncState = iPodSyncState.NotLoaded;
						return;
					}
					foreach (iPodPlaylistRecord record in database.GetPlaylists())
					{
						// The master playlist is skipped because the library playlist built above
						// already holds every music track.
						if (record.IsMaster)
						{
							continue;
						}
						iPodPlaylist playlist = new iPodPlaylist(record);
						// Ordered, so item order matches the order on the device.
						foreach (long trackId in database.GetPlaylistTrackIds(record.ID, TrackQuery.Ordered))
						{
							iPodTrackRecord track = database.GetTrack(trackId);
							iPodTrack item = new iPodTrack(track);
							playlist.Items.Add(item);
							item.AcceptChanges();
						}
						this.m_adapter.m_playlists.ListAdd(playlist);
						playlist.AcceptChanges();
					}
					if (ActionProgress.ReportAndCheckCanceled(progress, 80))
					{
						progress.Abort();
						this.m_adapter.m_syncState = iPodSyncState.NotLoaded;
						return;
					}
					// Loaded and the version bump happen only when every step has passed.
					base.Status = ActionStatus.Succeeded;
					this.m_adapter.m_syncVersion++;
					this.m_adapter.m_syncState = iPodSyncState.Loaded;
					this.m_adapter.m_playlists.AcceptChanges();
				}
				catch
				{
					base.Status = ActionStatus.Failed;
					this.m_adapter.m_syncState = iPodSyncState.NotLoaded;
				}
				base.Complete();
			}
			protected override void OnCompleting(ActionCompletingEventArgs e)
			{
				iPodDatabase database = this.m_adapter.Database;
				if (database != null)
				{
					this.m_adapter.m_databaseState = database.State;
				}
				base.OnCompleting(e);
			}
		}
		private class DeleteAllAsyncResult : ActionAsyncResult
		{
			private iPodMusicLibraryAdapter m_adapter;
			private IosDevice m_device;
			private iPodTrackRecord m_firstTrack;
			public DeleteAllAsyncResult(iPodMusicLibraryAdapter adapter, AsyncCallback callback, object state) : base(adapter, state, callback)
			{
				if (adapter == null)
				{
					throw new ArgumentNullException(StringTable.Get(69724));
				}
				this.m_adapter = adapter;
				this.m_device = adapter.device;
			}
			protected override void ActionBody()
			{
				// Cleared up front. After a clear the playlist collection stays empty.
				this.m_adapter.m_playlists.ListClear();
				iPodDatabase database = this.m_adapter.Database;
				this.m_firstTrack = null;
				try
				{
					database.BeginUpdate();
					iPodTrackRecord[] tracks = database.GetTracks(TrackQuery.All);
					if (tracks != null)
					{
						if (tracks.Length > 0)
						{
							// Example: 200 tracks gives a step of 0.5, so i = 199 reports 99.
							// Non-music tracks also advance the progress.
							double step = 100d / tracks.Length;
							int percent = 0;
							for (int i = 0; i < tracks.Length; i++)
							{
								if (tracks[i].MediaKind == MediaKinds.Music)
								{
									// Only the first deletion is tied to this action's context.
									// The others run with ActionContext.None.
									if (this.m_firstTrack == null)
									{
										this.m_firstTrack = tracks[i];
										database.DeleteTrack(tracks[i].ID, this);
									}
									else
									{
										database.DeleteTrack(tracks[i].ID, ActionContext.None);
									}
								}
								percent = (int)(i * step);
								if (percent <= 100)
								{
									base.ReportProgress(percent);
								}
							}
						}
					}
				}
				finally
				{
					database.EndUpdate();
				}
				// No music track was found, so the action is skipped rather than completed through
				// a delete.
				if (this.m_firstTrack == null)
				{
					base.Skip();
				}
			}
			protected override void OnCompleting(ActionCompletingEventArgs e)
			{
				if (base.Status == ActionStatus.Succeeded)
				{
					// After a successful clear, state is Loaded with an empty collection, so a
					// later BeginSync(Load) returns at once.
					this.m_adapter.m_syncState = iPodSyncState.Loaded;
				}
				iPodDatabase database = this.m_adapter.Database;
				if (database != null)
				{
					this.m_adapter.m_databaseState = database.State;
				}
				base.OnCompleting(e);
			}
		}
	}
}
