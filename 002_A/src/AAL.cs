using System;

using System.IO;

using System.Collections.Generic;

using System.Diagnostics;

using System.Threading;

using ZALRELIN.Device;

namespace A
{
	/// <summary>
	/// The message store. It gathers backup files from the device into folders.
	/// </summary>
	internal class AAL : AOH, YMH, WJK, UJK, QJK, TJK, GJH, IJH
	{
		#region Instance variables

		private static string[] _fileExtensions;

	    private readonly YAL _owner;

		private readonly BAL _list;

		private int syncVersion = 0;

		protected RJK syncStartedState;

		private object syncRootObject = new object();

		#endregion

		#region ctor, dtor

		internal AAL( YAL owner )
		{
			_owner = owner;

			_list = new BAL( this );
		}

		/// <summary>
		/// Each extension includes its dot, to match Path.GetExtension. Comparison is
		/// case-insensitive.
		/// </summary>
		static AAL()
		{
			var array = new string[7];
			array[0] = ".nbf";
			array[1] = ".imb";
			array[2] = ".mbf";
			array[3] = ".vcf";
			array[4] = ".vlm";
			array[5] = ".vmg";
			array[6] = ".vsm";

			_fileExtensions = array;
		}

		#endregion

		public BAL PS {
			get { return _list; }
		}

		EOH AOH.PS {
			get { return _list; }
		}

		public INH WL {
			get {
				return null;
			}
		}

		~AAL()
		{
			ZP( false );
		}

		public void ZP()
		{
			ZP( true );

			GC.SuppressFinalize( this );
		}

		protected void ZP(bool disposing)
		{
		}

	    /// <summary>
	    /// A path with no extension gives "", which matches none of the extensions.
	    /// </summary>
	    private bool IsVMGFile(string path)
		{
			bool flag = false;

			string ex = System.IO.Path.GetExtension( path );

		    foreach ( var extension in _fileExtensions )
			{
				if ( string.Compare( ex, extension, true ) == 0 )
				{
					flag = true;
					break;
				}
			}

			return flag;
		}

		/// <summary>
		/// Runs entirely under syncRootObject, the same object SyncRoot returns, so a caller
		/// holding it keeps a refresh out. The version goes up only when the body finishes without
		/// throwing.
		/// </summary>
		private bool DoRefresh(RLK state, object data)
		{
			var flag = false;

			var syncLockObj = syncRootObject;

			Monitor.Enter( syncLockObj );

			try
			{
				_list.ListClear();

				syncStartedState = RJK.Syncing;

				if (_owner.PC.I != null)
				{
					if (_owner.PC.I.Count > 0)
					{
						KQH profile = GZ.PC.I[0];

						// Both folders get the same path. UD for files in that folder therefore
						// finds the inbox, which is added first.
						var inbox = (DAL) _list.GetFolder( profile.I + "\\Media", QJH.Inbox );

					    inbox.YQ();

					    var sent = (DAL) _list.GetFolder( profile.I + "\\Media", QJH.SentItems );

					    sent.YQ();

					    Trace.WriteLine( string.Format("Loading address book files from device", new object[0]));

					    // Marks success once a profile exists, even if no file matches.
					    flag = true;

						List<KQH> items = _owner.PC.I();

						KQH item;

						using ( var enumerator = items.GetEnumerator())
						{
							while ( enumerator.MoveNext() )
							{
								item = enumerator.Current;

								if (IsVMGFile(item.BB))
								{
									// Files are grouped by parent path. The first file from a new
									// path creates a folder with type None.
									var folder = _list.UD( item.Parent.I );

									if ( folder == null )
									{
								        var type = QJH.None;

										folder = (DAL) _list.GetFolder( item.Parent.I, type );
									}

									var file = item as KSH;

									if ( file != null )
									{
										// Only KSH items are added, but the commit and YQ run
										// either way.
										var res = folder.IT.JB(file, IAL.Z);
									}

									folder.IT.AcceptChanges();

									folder.YQ();
								}
							}
						}

						Trace.WriteLine( string.Format("Finished address book files from device", new object[0]));
					}
				}

				if ( flag )
				{
					syncStartedState = RJK.Complete;
				}
				else
				{
					syncStartedState = RJK.NotSynchronized;
				}

				++syncVersion;
			}
			finally
			{
				Monitor.Exit( syncLockObj );
			}

			return flag;
		}

		public MMK KB(BKK stateHandler, object data)
		{
			var stateToken = new RLK( new DLK( DoRefresh ), null, stateHandler, data );

			var Succeeded = stateToken.FB();

			return stateToken;
		}

		public MMK AB(BKK callback, object data)
		{
			return null;
		}

		/// <summary>
		/// A failed read or write when already Complete gets a finished result with no refresh.
		/// Otherwise a refresh runs. Unknown commands throw.
		/// </summary>
		public MMK BB(ZMH command, BKK stateHandler, object clientData)
		{
			switch( command )
			{
				case ZMH.MFailedReads:
				case ZMH.MFailedWrites:
					if( SyncState == RJK.Complete )
					{
						return new GMK( true, stateHandler, clientData );
					}

					return this.KB( stateHandler, clientData );

				case ZMH.MSearch:
					return this.AB( stateHandler, clientData );

				default:
					throw new ArgumentOutOfRangeException( Resources.UnknownRepairDeviceCommand );
			}
		}

		public MMK CB(ZMH command, BKK stateHandler, object clientData)
		{
			return null;
		}

		public RJK SyncState {
			get {
				return syncStartedState;
			}
		}

		public int SyncVersion {
			get {
				return syncVersion;
			}
		}

		public SJK PB {
			get {
				return SJK.AllSynced;
			}
		}

		public MMK LB(BKK stateHandler, object state)
		{
			return null;
		}

		public MMK LB(BKK stateHandler, DKK data, object clientData)
		{
			return null;
		}

		internal YAL GZ {
			get {
				return _owner;
			}
		}

		public object SyncRoot {
			get {
				return syncRootObject;
			}
		}

		/// <summary>
		/// Sums the entries of every folder, not just the inbox.
		/// </summary>
		public int YL {
			get {
				var count = 0;

				foreach (DAL folder in _list)
				{
					count += folder.IT.Count;
				}

				Trace.WriteLine(String.Format("Total Contacts on device: {0}", count));

				return count;
			}
		}

		public int InboxCount {
			get {
				var count = 0;

				DAL folder = _list.InboxFolder;

				if ( folder != null )
				{
					count = folder.IT.Count;
				}

				return count;
			}
		}

		public VJK OB {
			get {
				return VJK.Node;
			}
		}

		public string[] GB {
			get { return _fileExtensions; }
		}

		public OIH HB {
			get {
				return null;
			}
		}

		public JJH IB {
			get {
				return JJH.UbfVmg;
			}
		}
	}
}
