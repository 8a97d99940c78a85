using System;
using ZALRELIN.Device;
using ZALRELIN.Device.Ipod;
namespace ZALRELIN.Device.WinMobile
{
	/// <summary>
	/// A playlist and its tracks. Commit ordering depends on the playlist's state.
	/// </summary>
	internal class iPodPlaylist : DataItemBase<iPodPlaylist.Key>, IPlaylist, IRenamable, IItemFlags, IResources, IDirty, ICheckable
	{
		private iPodPlaylistCollection m_owner;
		private iPodTrackList m_items;
		private PlaylistCategory m_category;
		private ItemFlags m_flags;
		/// <summary>
		/// Item edits move only an Unchanged playlist to Modified.
		/// </summary>
		private void Items_ItemChanged(object sender, DataItemChangedEventArgs e)
		{
			switch (e.ChangeType)
			{
			case DataItemChangeType.ItemChanged:
			case DataItemChangeType.PropertyValueChanged:
			case DataItemChangeType.ItemChecked:
				if (base.ItemState == DataItemState.Unchanged)
				{
					base.SetModified();
				}
				break;
			}
		}
		/// <summary>
		/// Called once the database record exists. From then on it is a User playlist that can be
		/// renamed and deleted.
		/// </summary>
		internal void Update(iPodPlaylistRecord record)
		{
			this.data.id = record.ID;
			this.data.title = record.Name;
			this.m_category = PlaylistCategory.User;
			this.m_flags = ItemFlags.Deletable | ItemFlags.Renamable | ItemFlags.Editable | ItemFlags.Readable | ItemFlags.Writable;
		}
		public void SetLocal(bool local)
		{
			if (local)
			{
				this.m_flags |= ItemFlags.Local;
			}
			else
			{
				this.m_flags &= ~ItemFlags.Local;
			}
		}
		public IAsyncResult BeginCommit(ItemActionCallback callback, object state)
		{
			AsyncAction asyncAction = this.CreateCommitAction(callback, state);
			this.Adapter.Actions.BeginInvoke(asyncAction);
			return asyncAction;
		}
		internal AsyncAction CreateCommitAction(ItemActionCallback callback, object state)
		{
			// Sequential, so the playlist and track steps run strictly in the order they are
			// added.
			SequentialAsyncAction sequentialAsyncAction = new SequentialAsyncAction(this.Adapter.Actions, null, state);
			sequentialAsyncAction.Starting += new EventHandler(this.Action_Starting);
			sequentialAsyncAction.Completed += new EventHandler(this.Action_Completed);
			switch (base.ItemState)
			{
			// A new playlist's record is created before its changed tracks are committed.
			case DataItemState.Added:
				sequentialAsyncAction.Add(new iPodPlaylist.CommitAsyncResult(this, callback, state));
				foreach (iPodTrack track in this.Items.GetChanges())
				{
					sequentialAsyncAction.Add(track.CreateCommitAction(callback, state));
				}
				break;
			case DataItemState.Deleted:
			case DataItemState.Modified:
				// For delete or modify, the tracks are committed first and the playlist step runs
				// last.
				foreach (iPodTrack track in this.Items.GetChanges())
				{
					sequentialAsyncAction.Add(track.CreateCommitAction(callback, state));
				}
				sequentialAsyncAction.Add(new iPodPlaylist.CommitAsyncResult(this, callback, state));
				break;
			default:
				// Unchanged playlists produce null, which callers must allow for.
				return null;
			}
			return sequentialAsyncAction;
		}
		private void Action_Completed(object sender, EventArgs e)
		{
			this.Adapter.Database.EndUpdate();
		}
		private void Action_Starting(object sender, EventArgs e)
		{
			this.Adapter.Database.BeginUpdate();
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
				if (value != this.data.title)
				{
					this.data.title = value;
				}
			}
		}
		public string UniqueName
		{
			get
			{
				return this.ID.ToString();
			}
		}
		public PlaylistCategory Category
		{
			get
			{
				return this.m_category;
			}
		}
		public bool IsLocal
		{
			get
			{
				return (this.m_flags & ItemFlags.Local) == ItemFlags.Local;
			}
		}
		public ItemFlags Flags
		{
			get
			{
				return this.m_flags;
			}
		}
		public iPodTrackList Items
		{
			get
			{
				return this.m_items;
			}
		}
		IPlaylistItemList IPlaylist.Items
		{
			get
			{
				return this.m_items;
			}
		}
		public iPodMusicLibraryAdapter Adapter
		{
			get
			{
				return this.m_owner.Adapter;
			}
		}
		public iPodPlaylistCollection Owner
		{
			get
			{
				return this.m_owner;
			}
			internal set
			{
				this.m_owner = value;
			}
		}
		public class Key : ItemKeyBase
		{
			public long id;
			public string title;
			public Key()
			{
			}
			public void Load(iPodPlaylistRecord record)
			{
				this.id = record.ID;
				this.title = record.Name;
			}
		}
		private class CommitAsyncResult : ActionAsyncResult
		{
			private iPodPlaylist m_playlist;
			private ItemActionCallback m_callback;
			private ActionOperation m_operation;
			public CommitAsyncResult(iPodPlaylist playlist, ItemActionCallback callback, object state) : base(playlist, state, ActionCallbacks.Empty)
			{
				if (playlist == null)
				{
					throw new ArgumentNullException(StringTable.Get(69906));
				}
				this.m_playlist = playlist;
				this.m_callback = callback;
			}
			protected override void OnStarted(EventArgs e)
			{
				base.OnStarted(e);
				// These BeginUpdate/EndUpdate calls nest inside the pair opened by the sequence in
				// Action_Starting.
				this.m_playlist.Adapter.Database.BeginUpdate();
			}
			protected override void OnFinished(EventArgs e)
			{
				base.OnFinished(e);
				this.m_playlist.Adapter.Database.EndUpdate();
			}
			protected override void ActionBody()
			{
				iPodDatabase database = this.m_playlist.Adapter.Database;
				switch (this.m_playlist.ItemState)
				{
				case DataItemState.Added:
				{
					iPodPlaylistRecord record;
					database.CreatePlaylist(this.m_playlist.ID, this.m_playlist.Title, out record, this);
					this.m_playlist.Update(record);
					this.m_operation = ActionOperation.Add;
					break;
				}
				case DataItemState.Deleted:
					// ID 0 is the library playlist or one with no record, so there is nothing to
					// delete.
					if (this.m_playlist.ID == 0L)
					{
						base.Complete();
					}
					else if ((this.m_playlist.m_flags & ItemFlags.Deletable) == ItemFlags.Deletable)
					{
						database.DeletePlaylist(this.m_playlist.ID, this);
					}
					else
					{
						// Deleting a playlist without the Deletable flag fails with a message
						// instead of calling the database.
						base.Status = ActionStatus.Failed;
						base.ErrorMessage = StringTable.Get(69808);
						base.Complete();
					}
					this.m_operation = ActionOperation.Delete;
					break;
				case DataItemState.Modified:
					// Renames only when the playlist is Renamable and the title changed. An
					// unchanged title counts as success. A changed title on a playlist that cannot
					// be renamed fails.
					if ((this.m_playlist.m_flags & ItemFlags.Renamable) == ItemFlags.Renamable && !string.Equals(this.m_playlist.OriginalData.title, this.m_playlist.Title))
					{
						database.RenamePlaylist(this.m_playlist.ID, this.m_playlist.Title, this);
						break;
					}
					if (string.Equals(this.m_playlist.OriginalData.title, this.m_playlist.Title))
					{
						base.Status = ActionStatus.Succeeded;
					}
					else
					{
						base.Status = ActionStatus.Failed;
						base.ErrorMessage = StringTable.Get(69857);
					}
					base.Complete();
					break;
				}
			}
			protected override void OnAllActionsCompleted(EventArgs e)
			{
				// Changes are accepted only on success, so a failed step leaves the playlist
				// pending.
				if (base.Status == ActionStatus.Succeeded)
				{
					this.m_playlist.AcceptChanges();
				}
				if (this.m_callback != null)
				{
					this.m_callback(this.m_playlist, new ItemActionEventArgs(base.AsyncState, this.m_playlist, base.Status, 0, base.ErrorMessage, this.m_operation));
				}
				base.OnAllActionsCompleted(e);
			}
		}
	}
}
