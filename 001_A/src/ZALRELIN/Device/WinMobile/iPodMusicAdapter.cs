using System;
using System.Diagnostics;
using ZALRELIN.Device;
using ZALRELIN.Device.Ipod;
namespace ZALRELIN.Device.WinMobile
{
	/// <summary>
	/// Entries of one iPodAdapter's playlist. Any edit to an entry marks that adapter Modified, so
	/// the adapter's own commit picks the edit up.
	/// </summary>
	internal class iPodMusicAdapterList : DataItemList<iPodMusicAdapter, IMediaItemBase>, IMediaItemBaseList, global::System.Collections.ICollection, global::System.Collections.IEnumerable
	{
		private iPodAdapter m_adapter;
		public iPodMusicAdapterList(iPodAdapter adapter)
		{
			this.m_adapter = adapter;
		}
		/// <summary>
		/// Only an Unchanged owner is moved to Modified. An owner that is already Added or Deleted
		/// keeps that state, so its commit still takes the add or delete path.
		/// </summary>
		protected override void OnItemChanged(DataItemChangedEventArgs e)
		{
			base.OnItemChanged(e);
			switch (e.ChangeType)
			{
			case DataItemChangeType.ItemChanged:
			case DataItemChangeType.PropertyValueChanged:
			case DataItemChangeType.ItemChecked:
				if (this.m_adapter.ItemState == DataItemState.Unchanged)
				{
					this.m_adapter.SetModified();
				}
				break;
			}
		}
		/// <summary>
		/// objectID must be a boxed long. Any other boxed type throws InvalidCastException when it
		/// is unboxed.
		/// </summary>
		IMediaItemBase IMediaItemBaseList.NewItem(object objectID)
		{
			return this.NewItemByteId((long)objectID);
		}
		/// <summary>
		/// The new entry uses objectID as both its database ID and its playlist index, with check
		/// state 0.
		/// </summary>
		public IMediaItemBase NewItemByteId(long objectID)
		{
			iPodMusicAdapter iPodMusicAdapter = new iPodMusicAdapter(this.m_adapter, objectID);
			base.Add(iPodMusicAdapter);
			return iPodMusicAdapter;
		}
		/// <summary>
		/// Matches on PlaylistIndex, not on ID. Returns null when nothing matches.
		/// </summary>
		public IMediaItemBase GetItemByLongId(long objectID)
		{
            iPodMusicAdapter iPodMusicAdapter;
			foreach (IMediaItemBase current in this)
			{
				iPodMusicAdapter = (iPodMusicAdapter)current;
				if (iPodMusicAdapter.PlaylistIndex == objectID)
				{
					return iPodMusicAdapter;
				}
			}

			return null;
		}
		IMediaItemBase IMediaItemBaseList.GetItem(object objectID)
		{
			return this.FindItemByLongId((long)objectID);
		}
		/// <summary>
		/// Matches on PlaylistIndex, like GetItemByLongId. Returns null when nothing matches.
		/// </summary>
		public IMediaItemBase FindItemByLongId(long objectID)
		{
			iPodMusicAdapter iPodMusicAdapter;
			foreach (IMediaItemBase current in this)
			{
				iPodMusicAdapter = (iPodMusicAdapter)current;
				if (iPodMusicAdapter.PlaylistIndex == objectID)
				{
					return iPodMusicAdapter;
				}
			}

			return null;
		}
		bool IMediaItemBaseList.RemoveByID(object objectID)
		{
			return this.RemoveByIDLong((long)objectID);
		}
		public bool RemoveByIDLong(long objectID)
		{
			// Matches on ID. It scans from the end and removes only the last match, so the indices
			// of earlier entries are unchanged.
			for (int i = base.Count - 1; i >= 0; i--)
			{
				IMediaItemBase mediaItemBase = base[i];
				if ((long)((IResources)mediaItemBase).ID == objectID)
				{
					base.RemoveAt(i);
					return true;
				}
			}
			return false;
		}
		bool IMediaItemBaseList.Contains(IMediaItemBase item)
		{
			return base.Contains(item);
		}
		void IMediaItemBaseList.Clear()
		{
			base.Clear();
		}
		bool IMediaItemBaseList.Remove(IMediaItemBase item)
		{
			return base.Remove(item);
		}
		void IMediaItemBaseList.RemoveAt(int index)
		{
			base.RemoveAt(index);
		}
		IMediaItemBase IMediaItemBaseList.GetByIndex(int index)
		{
			return (IMediaItemBase)base[index];
		}
	}
	/// <summary>
	/// One playlist entry. The key keeps the playlist index so that OriginalData still holds the
	/// old index when the entry is moved.
	/// </summary>
	internal class iPodMusicAdapter : DataItemBase<iPodMusicAdapter.Key>, IMediaItemBase, IResources, IDirty, ICheckable
	{
		public class Key : ItemKeyBase
		{
			public long id;
			public int checkState;
			public long PlaylistIndex;
			public Key()
			{
			}
			public Key(long id, long playlistIndex, int checkState)
			{
				this.id = id;
				this.PlaylistIndex = playlistIndex;
				this.checkState = checkState;
			}
		}
		private iPodAdapter m_iPodAdapter;
		private IMediaItem m_mediaItem;
		private ItemFlags m_flags;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool m_checked;
		public iPodMusicAdapter(iPodAdapter adapter, long ID, int checkState)
		{
			this.m_iPodAdapter = adapter;
			this.data = new iPodMusicAdapter.Key(ID, ID, checkState);
		}
		public iPodMusicAdapter(iPodAdapter adapter, long ID) : this(adapter, ID, 0)
		{
		}
		public IAsyncResult BeginCommit(ItemActionCallback callback, object state)
		{
			AsyncAction asyncAction = this.CreateCommitAction(callback, state);
			this.m_iPodAdapter.Actions.BeginInvoke(asyncAction);
			return asyncAction;
		}
		/// <summary>
		/// The Adding or Removing flag is set while the action is still only created.
		/// OnAllActionsCompleted clears it whatever the outcome.
		/// </summary>
		public AsyncAction CreateCommitAction(ItemActionCallback callback, object state)
		{
			switch (base.ItemState)
			{
			case DataItemState.Deleted:
				this.m_flags |= ItemFlags.Removing;
				break;
			case DataItemState.Added:
			case DataItemState.Modified:
				this.m_flags |= ItemFlags.Adding;
				break;
			}
			iPodMusicAdapter.CommitAsyncResult commitAsyncResult = new iPodMusicAdapter.CommitAsyncResult(this.m_iPodAdapter, this, callback, state);
			// Starting and Completed wrap the commit in one BeginUpdate/EndUpdate pair on the
			// database.
			commitAsyncResult.Starting += new EventHandler(this.ActionAsyncResult_Starting);
			commitAsyncResult.Completed += new EventHandler(this.ActionAsyncResult_Completed);
			return commitAsyncResult;
		}
		private void ActionAsyncResult_Completed(object sender, EventArgs e)
		{
			this.m_iPodAdapter.Database.EndUpdate();
		}
		private void ActionAsyncResult_Starting(object sender, EventArgs e)
		{
			this.m_iPodAdapter.Database.BeginUpdate();
		}
		object IResources.ID
		{
			get
			{
				return (long)this.data.id;
			}
		}
		public long DbId
		{
			get
			{
				return (long)this.data.id;
			}
		}
		public long PlaylistIndex
		{
			get { return (long)data.PlaylistIndex; }
		}
		object IMediaItemBase.PlaylistIndex
		{
			get { return (long)data.PlaylistIndex; }
		}

		public int CheckState
		{
			get
			{
				return this.data.checkState;
			}
			set
			{
				this.data.checkState = value;
			}
		}
		public bool Checked
		{
			get
			{
				return this.m_checked;
			}
			set
			{
				this.m_checked = value;
			}
		}
		public IMediaItem MediaItem
		{
			get
			{
				return this.m_mediaItem;
			}
			set
			{
				this.m_mediaItem = value;
			}
		}
		private class CommitAsyncResult : ActionAsyncResult
		{
			private iPodAdapter m_adapter;
			private iPodMusicAdapter m_member;
			private ItemActionCallback m_callback;
			private ActionOperation m_operation;
			/// <summary>
			/// No AsyncCallback is passed to the base. The result is reported through m_callback in
			/// OnAllActionsCompleted.
			/// </summary>
			public CommitAsyncResult(iPodAdapter adapter, iPodMusicAdapter member, ItemActionCallback callback, object state) : base(adapter, state, ActionCallbacks.Empty)
			{
				if (adapter == null)
				{
					throw new ArgumentNullException(StringTable.Get(69653));
				}
				this.m_adapter = adapter;
				this.m_member = member;
				this.m_callback = callback;
			}
			protected override void ActionBody()
			{
				iPodDatabase database = this.m_adapter.Database;
				// Dispatches on the entry's own state.
				switch (this.m_member.ItemState)
				{
				case DataItemState.Added:
					this.AddToPlaylist(database, this);
					this.m_operation = ActionOperation.Add;
					break;
				case DataItemState.Deleted:
					this.RemoveFromPlaylist(database, this);
					this.m_operation = ActionOperation.Delete;
					break;
				case DataItemState.Modified:
					this.m_operation = ActionOperation.Update;
					this.ReplaceInPlaylist(database, this);
					break;
				case DataItemState.Unchanged:
					base.Complete();
					break;
				}
			}
			protected override void OnAllActionsCompleted(EventArgs e)
			{
				// The flags are cleared on every outcome. AcceptChanges runs only on success, so a
				// failed commit leaves the entry's changes pending.
				this.m_member.m_flags &= ~(ItemFlags.Local | ItemFlags.Adding | ItemFlags.Removing);
				if (base.Status == ActionStatus.Succeeded)
				{
					this.m_member.AcceptChanges();
				}
				if (this.m_callback != null)
				{
					this.m_callback(this.m_member, new ItemActionEventArgs(base.AsyncState, this.m_adapter, base.Status, 0, base.ErrorMessage, this.m_operation));
				}
				base.OnAllActionsCompleted(e);
			}
			private void AddToPlaylist(iPodDatabase database, IActionContext context)
			{
				// Creates the playlist record if it does not exist yet, then copies the record
				// back onto the adapter.
				iPodPlaylistRecord playlist = database.GetOrCreatePlaylist(this.m_adapter.ID);
				database.AddToPlaylist(playlist.ID, this.m_member.PlaylistIndex, context);
				this.m_adapter.Update(playlist);
			}
			private void RemoveFromPlaylist(iPodDatabase database, IActionContext context)
			{
				// ID 0 means the playlist has no database record, so there is nothing to remove
				// and the context is completed directly.
				if (this.m_adapter.ID == 0L)
				{
					context.Complete();
				}
				else
				{
					database.RemoveFromPlaylist(this.m_adapter.ID, this.m_member.PlaylistIndex, context);
				}
			}
			private void ReplaceInPlaylist(iPodDatabase database, IActionContext context)
			{
				// Two steps: remove the entry at the index it had before the edit (OriginalData),
				// then add it at its current index.
				ActionStep step = new ActionStep(context, 2);
				step.Next();
				database.RemoveFromPlaylist(this.m_adapter.ID, this.m_member.OriginalData.PlaylistIndex, step);
				step.Next();
				database.AddToPlaylist(this.m_adapter.ID, this.m_member.PlaylistIndex, step);
				step.Complete();
			}
		}
	}
}
