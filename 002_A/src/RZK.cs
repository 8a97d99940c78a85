using System;

using System.Diagnostics;

using System.IO;

using System.Drawing;

using ZALRELIN.Device;

namespace A
{
	/// <summary>
	/// A media file on the phone. It holds a device file, a prototype (QZK), or both. Name, path
	/// and size getters use the device file when one is set and fall back to the prototype.
	/// </summary>
	internal class RZK : VVD<RZK.QZK>, XNH, ZIH, YIH, XIH, WIH, XVD, YJK, BJH, DNH
	{
		private DJH _mediaPlaylist;

	    private PZK _owner;

		private KSH file;

		#region ctor

		/// <summary>
		/// Builds the prototype from a local path. No device file is attached until an upload
		/// creates one.
		/// </summary>
		public RZK(PZK owner, string file, int sizeKB)
		{
			_owner = owner;

		    AQ = new QZK(file, sizeKB);
		}

        /// <summary>
        /// The file may be null, and then the prototype keeps empty name and path fields.
        /// </summary>
        public RZK(PZK owner, KSH file)
		{
			_owner = owner;

			this.file = file;

			AQ = new QZK();

			if (file != null)
			{
				AQ.FileName = ((KQH) file).BB;

				AQ.Path = ((KQH) file).I;
			}
		}
		#endregion

		#region Instance methods

		/// <summary>
		/// Copies the device stream to the local target until a read returns 0. Any exception is
		/// traced and reported as false instead of being thrown.
		/// </summary>
		private bool DoDownloadCopy(RLK item, object data)
		{
			bool retVal = false;

			var localFile = (VYJ) data;

			// Each read asks for twice this size: 2 × 271360 = 542720 bytes.
			const uint bufSize = 271360;

			var stream = file.I(item);

			try
			{
				using (var targetStream = localFile.QB(FileOptions.None))
				{
					var buf = new byte[bufSize*2];

					int len;

					do
					{
						len = stream.Read(buf, 0, (int) bufSize*2);

						targetStream.Write(buf, 0, len);

					} while (len > 0);

					targetStream.Close();

					stream.Dispose();

					retVal = true;
				}
			}
			catch (Exception ex)
			{
				var _s = ex.ToString();

				Trace.WriteLine("Backup CreateStreamForRead failed: " + _s);
			}
			finally
			{
				if (stream != null)
				{
					stream.Dispose();
				}
			}

			return retVal;
		}

		/// <summary>
		/// Needs the owner's PC and a non-empty file name, and returns false without writing
		/// otherwise. The target is the default media root of the first profile, and only a
		/// successful write calls AcceptChanges on the owner.
		/// </summary>
		private bool DoUploadCopy(RLK item, object data)
		{
			bool retVal = false;

			ZYJ uploadLocalFile = ((ZYJ) data);

			if (_owner.GZ.GZ.PC != null)
			{
				if (AQ.FileName.Length > 0)
				{
					JSH profile = _owner.GZ.GZ.PC.I[0];

					var parentFile = _owner.GZ.GZ.PC.Z(((KQH) profile).I + ConfigConst.DefaultMediaRoot);

					using (var stream = uploadLocalFile.PB(FileOptions.None))
					{
						// The device file is replaced before the write, so from here on the
						// getters report the new file.
						file = new KSH(((KQH) parentFile).I, parentFile, AQ.FileName, (string) null, LQH.File);

						retVal = file.I(item, stream);
					}

					if (retVal)
					{
						_owner.AcceptChanges();
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Only the two transfer commands touch the device file. The result is always true.
		/// </summary>
		protected virtual bool DoCopy(RLK item, object data)
		{
			var command = BU;

			if (command == YVD.TransferToDevice || command == YVD.TransferToHost)
			{
				var success = file.I();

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

		#endregion

		/// <summary>
		/// Starts the task through FB before handing the token back.
		/// </summary>
		public MMK LB(DKK state, object data)
		{
			var stateToken = new HWD(new DLK(DoCopy), null, new BKK(item_TaskDone), data, state, this);

			var succeeded = ((RLK) stateToken).FB();

			return stateToken;
		}

        public MMK WB(ZYJ data, BKK stateHandler, object clientState)
		{
			var stateToken = new RLK(new DLK(DoUploadCopy), data, stateHandler, clientState);

			var succeeded = stateToken.FB();

			return stateToken;
		}

		public MMK YB(VYJ data, Size requestedThumbnailSize, BKK stateHandler, object clientState)
		{
			throw new NotSupportedException();
		}

        public MMK XB(ZYJ data, BKK stateHandler, object clientState)
		{
			throw new NotSupportedException();
		}

        /// <summary>
        /// Unlike WB, this returns the token without calling FB.
        /// </summary>
        public MMK EC(VYJ data, BKK stateHandler, object clientState)
        {
			var stateToken = new RLK( new DLK( DoDownloadCopy ), data, stateHandler, clientState );

            return stateToken;
        }

		/// <summary>
		/// Only RandomAccess gets a stream. Every other type gets null.
		/// </summary>
		public Stream FC(PUK type, FileOptions options)
		{
			if (type == PUK.RandomAccess)
			{
				return file.I(ZCL.I);
			}

			return null;
		}

		public double RK
		{
			get
			{
				ulong milli = 0;

				return (double) milli/1000.0;
			}
		}

		public string DD
		{
			get
			{
				return AQ.MimeType;
			}
		}

		/// <summary>
		/// This getter and the next two always return null. Their setters only fill the prototype.
		/// </summary>
		public string UK {
			get
			{
				return null;
			} set {
				AQ.Album = value;
			}
		}

		public string VK
		{
			get
			{
				return null;
			} set {
				AQ.Artist = value;
			}
		}

		public string WK {
			get
			{
				return null;
			} set {
				AQ.Genre = value;
			}
		}

		public int XK
		{
			get
			{
				return AQ.BitRate;
			}
			set
			{
				AQ.BitRate = value;
			}
		}

		public string GC
		{
			get
			{
				if (file != null)
				{
					return Path.GetFileNameWithoutExtension(((KQH) file).BB);
				}

				return AQ.Name;
			}
			set
			{
				AQ.Name = value;
			}
		}

		public string JC
		{
			get
			{
				if (file != null)
				{
					return ((KQH) file).BB;
				}

				return AQ.FileName;
			}
			set
			{
				AQ.FileName = value;
			}
		}

		public string NC
		{
			get
			{
				if (file != null)
				{
					return ((KQH) file).I;
				}

				return AQ.Path;
			}
			set
			{
				AQ.Path = value;
			}
		}

		/// <summary>
		/// The dot becomes a space, and TrimStart with an empty array trims white space. For
		/// example "a.mp3" gives " mp3", which becomes "mp3".
		/// </summary>
		public string LC {
			get {
				if (file != null && !string.IsNullOrEmpty(((KQH) file).BB))
				{
					return Path.GetExtension(((KQH) file).BB).Replace('.', ' ').TrimStart(new char[0]);
				}

				return AQ.Extension;
			}
		}

		/// <summary>
		/// Gives 0 with no device file, even when the prototype has ItemLen set.
		/// </summary>
		public long SC
		{
			get
			{
				if (file != null) return file.I;

				return 0;
			}
		}

		public DateTime PC {
			get
			{
				return AQ.DateCreated;
			}
		}

		public DateTime BD {
			get {
				return AQ.DateModified;
			}
		}

		public CJH CD {
			get { return AQ.FileAttributes; }
		}

		public MediaType AD
		{
			get
			{
				return AQ.MediaType;
			}
		}

		public DJH XC
		{
			get { return _mediaPlaylist; }
		}

		public MediaCategoryType TK
		{
			get { return AQ.MediaCategory; }
		}

		public string WC {
			get {
				if (file != null)
				{
					return ((KQH) file).AB;
				}

				return null;
			}
		}

		object DNH.WC
		{
			get
			{
				if (file != null)
				{
					return ((KQH) file).AB;
				}

				return null;
			}
		}

	    public OZK GZ
	    {
	        get { return _owner.GZ; }
	    }

	    public PZK Owner {
	        get { return _owner; }
	        internal set { _owner = value; }
	    }

	    #region Nested type: Prototype

	    public class QZK : WVD
		{
		    public long ItemLen;

		    public string Name;

			public string Path;

			public string Extension;

			public string FileName;

			public double Duration;

			public long Size;

			public DateTime DateCreated;

			public DateTime DateModified;

			public string Album;

			public string Artist;

			public string Genre;

			public int BitRate;

			public string MimeType = string.Empty;

			public CJH FileAttributes = CJH.Normal;

			public MediaType MediaType = MediaType.Other;

			public MediaCategoryType MediaCategory = MediaCategoryType.None;

			public QZK()
			{
			}

            /// <summary>
            /// The extension is stored without its dot. For example "C:\x\song.mp3" gives Name
            /// "song", FileName "song.mp3" and Extension "mp3".
            /// </summary>
            public QZK(string file, long sizeInBytes)
		    {
		        ItemLen = sizeInBytes;

		        Name = System.IO.Path.GetFileNameWithoutExtension(file);

		        Path = file;

		        var sysName = System.IO.Path.GetFileName(file);

		        FileName = sysName;

		        Extension = System.IO.Path.GetExtension(file).TrimStart('.');
		    }
		}

		#endregion
	}
}
