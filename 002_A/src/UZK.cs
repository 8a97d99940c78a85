using System;

using System.Collections;

using System.Collections.Generic;

using System.Diagnostics;

using ZALRELIN.Device;

namespace A
{
	/// <summary>
	/// The playlists on the device, filled from its Playlist files on refresh.
	/// </summary>
	internal class UZK : DataItemList<WZK, MNH>, LNH, ICollection, IEnumerable, WJK, UJK, QJK, TJK
	{
	    private OZK _owner;

		protected RJK _syncState;

		#region ctor

		public UZK(OZK owner)
		{
			this._owner = owner;
		}
		#endregion

        public OZK GZ
        {
            get { return this._owner; }
        }

        public RJK SyncState
        {
            get { return this._syncState; }
        }

		public SJK PB {
			get {
				return SJK.AllSynced;
			}
		}

		MNH LNH.UD(object name)
		{
			return UD(Convert.ToString(name));
		}

		/// <summary>
		/// Matches on WC, while JB(string) matches on Title. Both return the first match or null.
		/// </summary>
		public WZK UD(string name)
		{
			foreach (WZK playlist in this)
			{
				if (playlist.WC == name)
				{
					return playlist;
				}
			}

			return null;
		}

        public VJK OB {
			get {
				return VJK.Collection;
			}
		}

		/// <summary>
		/// Gets or creates a playlist by title. A new one is committed to this list at once, but it
		/// has no file until its own refresh saves it.
		/// </summary>
		public MNH JB(string name)
		{
			foreach (WZK playlist in this)
			{
				if (playlist.Title == name)
				{
					return playlist;
				}
			}

            var newPlaylist = new WZK(this, name);

            Add(newPlaylist);

			AcceptChanges();

			return newPlaylist;
		}

		/// <summary>
		/// Adds with no duplicate check and no AcceptChanges. ExecuteRefresh commits afterwards.
		/// </summary>
		public MNH JB( LSH file )
		{
            WZK newPlaylist = new WZK(this, file);

			Add( newPlaylist );

			return newPlaylist;
		}

		public MMK LB(BKK stateHandler, DKK state, object clientData)
		{
			return LB(stateHandler, clientData);
		}

		/// <summary>
		/// The token is not started here.
		/// </summary>
		public MMK LB(BKK stateHandler, object clientData)
		{
			var stateToken = new RLK(new DLK(DoDelete), null, stateHandler, clientData);

			return stateToken;
		}

		/// <summary>
		/// Runs each playlist's refresh token through FE, which saves only the playlists marked
		/// dirty.
		/// </summary>
		private bool DoDelete(RLK item, object state)
		{
			foreach (WZK playlist in this)
			{
				var stateToken =  playlist.LB(null, null);

				stateToken.FE();
			}

            return true;
        }

        /// <summary>
        /// Clears first, so a repeated refresh does not duplicate playlists. Only Playlist files
        /// that are also LSH get added.
        /// </summary>
        protected bool ExecuteRefresh(RLK item, object state)
		{
			Clear();

			_syncState = RJK.Syncing;

            if (this._owner.GZ.PC.I != null)
            {
                if (this._owner.GZ.PC.I.Count > 0)
                {
                    List<KQH> files = this._owner.GZ.PC.I();

                    foreach ( KQH file in files )
                    {
                        if (file.Kind == LQH.Playlist)
                        {
                            Trace.WriteLine(string.Concat("### Playlist ", file.BB, ": ", file.I));

                            var playlistFile = file as LSH;

                            if (playlistFile != null)
                            {
                                var pl = JB(playlistFile);
                            }
                            else
                            {
                                Trace.WriteLine("### Playlist could not be loaded: " + file.BB);
                            }
                        }
                    }
                }
            }

			// Every playlist here came from a file in the loop above, and LoadData needs that
			// file.
			lock (this)
			{
				foreach (WZK playlist in this)
				{
					playlist.LoadData();

                    playlist.YQ();
				}

				AcceptChanges();
			}

			// Set to Complete even when no playlist files were found.
			_syncState = RJK.Complete;

			return true;
		}

		public MMK KB(BKK stateHandler, object data)
		{
			var stateToken = new RLK(new DLK(ExecuteRefresh), null, stateHandler, data);

			return stateToken;
		}

		bool LNH.TL(MNH item)
		{
			return base.Contains(item);
		}

		void LNH.Clear()
		{
			base.Clear();
		}

		bool LNH.UL(MNH item)
		{
			return base.Remove(item);
		}

		void LNH.RemoveAt(int index)
		{
			base.RemoveAt(index);
		}

		MNH LNH.this[int index] {
			get {
				return base[index];
			}
		}

	    int QJK.SyncVersion
	    {
	        get
	        {
	            return base.HZ;
	        }
	    }
	}
}
