using System;

using System.Collections.Generic;

using System.Drawing;

using ZALRELIN.Device;

namespace A
{
	/// <summary>
	/// A playlist backed by a device file, or by a title only until its first save.
	/// </summary>
	internal class WZK : VVD<WZK.VZK>, MNH, NJH, DNH, XVD, YJK
	{
		private XZK _itemCollection;

	    private LSH _file;

	    private UZK _owner;

        private bool _dirty;

        public WZK(UZK owner)
        {
        	_owner =  owner;

        	_itemCollection = new XZK( this );
        }

        /// <summary>
        /// Name and title are taken from the file.
        /// </summary>
        public WZK(UZK owner, LSH file)
        {
			_owner = owner;

			_itemCollection = new XZK( this );

			_file = file;

			AQ.Name = ((KQH) _file).AB;

			AQ.Title = ((KQH) _file).BB;
		}

		/// <summary>
		/// There is no file yet. The dirty flag makes the next refresh create it.
		/// </summary>
		public WZK(UZK owner, string name)
		{
			_owner = owner;

			_itemCollection = new XZK( this );

			_file = null;

			AQ.Name = string.Empty;

			AQ.Title = name;

			_dirty = true;
		}

	    /// <summary>
	    /// Needs _file to be set. Entries are appended, because nothing is cleared first.
	    /// </summary>
	    public void LoadData()
	    {
            var name = ((KQH) _file).BB;

            var path = ((KQH) _file).I;

            List<string> localClips = _file.I();

	        foreach (var clip in localClips)
	        {
	            var tc = new ZZK(clip);

	            _itemCollection.Add(tc);
			}

			YQ();
		}

        object DNH.WC
        {
            get { return this.WC; }
        }

	    public KQH GZ
	    {
	        get { return _file; }
	    }

	    public string WC
        {
            get{
            	if (_file != null) {
						return ((KQH) _file).AB;
				}

				return AQ.Name;
			}

			set{
				AQ.Name = value;
			}
        }

        public string Title {
			get {
				if (_file != null) {
						return ((KQH) _file).BB;
				}

				return AQ.Title;
			}

			set {
				AQ.Title = value;
			}
        }

        public ONH NH {
			get {
				return ONH.PlaylistItem;
			}
        }

		public DJH XC {
			get {
				return DJH.None;
			}
        }

		public QJH Category {
			get {
				return QJH.Audio;
			}
        }

	    PNH MNH.IT
	    {
            get { return this._itemCollection; }
	    }

	    public XZK IT {
            get { return this._itemCollection; }
	    }

        public MMK YB(VYJ data, Size requestedThumbnailSize, BKK stateHandler, object clientState)
        {
            throw new NotSupportedException();
        }

		/// <summary>
		/// Writes each entry's key. The first save creates the file under the first profile's
		/// Playlists folder, named by Title. Later saves rewrite it through Z.
		/// </summary>
		private void SaveData()
		{
			var clips = new List<string>();

			clips.Clear();

			foreach (ZZK file in _itemCollection)
			{
				clips.Add( file.OJ.ToString() );
			}

			if ( _file == null )
			{
                JSH profile = _owner.GZ.GZ.PC.I[0];

                KSH parent = _owner.GZ.GZ.PC.Z(((KQH) profile).I + "\\Playlists");

                _file = new LSH(_owner.GZ.GZ.PC, parent, AQ.Title, string.Empty);

				bool flag = _file.I( clips );
			}
			else
			{
				_file.Z( clips );
			}
		}

		/// <summary>
		/// The flag is cleared before saving, so a save that throws still leaves it clear.
		/// </summary>
		protected virtual bool ExecuteRefresh(RLK item, object state)
		{
			if (_dirty)
			{
				_dirty = false;

				SaveData();

				YQ();
			}

			return true;
		}

		private void item_TaskDone(object sender, CKK args)
		{
			if (args.IB == AKK.Success)
			{
				YQ();
			}
		}

		/// <summary>
		/// The token is not started here.
		/// </summary>
		public MMK LB(DKK state, object data)
		{
			var stateToken = new HWD(new DLK(ExecuteRefresh), null, new BKK(item_TaskDone), data, state, this);

			return stateToken;
		}

		public bool GJ
		{
			get {
				throw new NotSupportedException();
			}
		}

		public bool HJ
		{
			get {
				throw new NotSupportedException();
			}
		}

		public bool KJ
		{
			get {
				throw new NotSupportedException();
			}
		}

		public bool MJ
		{
			get {
				throw new NotSupportedException();
			}
		}

		public object TS
		{
			get {
				throw new NotSupportedException();
			}
		}

		public int LJ
		{
			get {
				throw new NotSupportedException();
			}
		}

		public DateTime PC
		{
			get {
				throw new NotSupportedException();
			}
		}

		public DateTime BD
		{
			get {
				throw new NotSupportedException();
			}
		}

		public byte[] IJ
		{
			get {
				throw new NotSupportedException();
			}
		}

		public byte[] JJ
		{
			get {
				throw new NotSupportedException();
			}
		}

        public bool NJ
        {
            get {
                return false;
            }
		}

        public bool Dirty {
			get { return _dirty; }
    	}

    	/// <summary>
    	/// XZK calls this after an add so that the next refresh saves the playlist.
    	/// </summary>
    	public void IZ()
        {
			_dirty = true;
		}

		#region Nested type: Prototype

		public class VZK : WVD
		{
			public string Name;

			public string Title;

			public VZK()
			{
			}
		}
		#endregion
	}
}
