using System.Collections;

using System.Collections.Generic;

using ZALRELIN.Device;

namespace A
{
	internal class BAL : DataItemList<DAL, DOH>, EOH, ICollection, IEnumerable
	{
		private AAL _owner;

		internal BAL( AAL owner )
		{
			_owner = owner;
		}

		/// <summary>
		/// Always creates and adds a new folder without looking for one first, so repeated calls
		/// with the same name give separate folders.
		/// </summary>
		public DOH GetFolder(string name, QJH folderType)
		{
			var folder = new DAL( _owner, name, folderType, DJH.Messages );

			Add(folder);

			AcceptChanges();

			return folder;
		}

		/// <summary>
		/// Gets or creates a Message Folder
		/// </summary>
		/// <param name="name">folder name, may be empty</param>
		/// <param name="folderType"></param>
		/// <returns></returns>
		public DOH JB(string name, QJH folderType)
		{
			var folder =  UD(name);

			if ( folder == null )
			{
				// Needs at least one profile.
				KQH profile = _owner.GZ.PC.I[0];

				if (string.IsNullOrEmpty(name))
				{
					name = profile.I + "\\Media";
				}
				else
				{
					bool found = false;

					string fname = System.IO.Path.GetFileName(name);

					var n = name;

					// Keeps only the first profile-length characters. For example, a profile
					// "\Data" and name "\Data\Media\Inbox" give n = "\Data".
					if ( name.Length > profile.I.Length )
					{
						n = name.Substring( 0, profile.I.Length );
					}

					foreach ( KQH fileItem in _owner.GZ.PC.I )
					{
						// This comparison is case-sensitive, unlike the one in UD.
						if( string.Compare( n , fileItem.I ) == 0 )
						{
							found = true;
							break;
						}
					}

					// A name outside the known roots is moved under the profile's Media folder,
					// keeping only its last segment. For example "\Other\x\Inbox" becomes
					// "\Data\Media\Inbox".
					if( found == false )
					{
						name = profile.I + "\\Media" + "\\" + fname;
					}
					else
					{
						var folderName = "unknown";

						// A folder named "unknown" sits directly under the root. Any other name
						// goes under the root's Media folder.
						if( string.Compare( folderName, fname ) == 0 )
						{
							name = n + @"\" + fname;
						}
						else
						{
							name = n + "\\Media" + "\\" + fname;
						}
					}
				}

		        folder = new DAL(_owner, name, folderType, DJH.Messages);

		        Add(folder);

                AcceptChanges();
			}

			return folder;
		}

		/// <summary>
		/// Gives the first SentItems folder, or null if there is none.
		/// </summary>
		public DAL JT {
			get
			{
				foreach (DAL folder in this)
				{
					if( folder.Category == QJH.SentItems )
					{
						return folder;
					}
				}

				return null;
			}
		}

		DOH EOH.JT {
			get
			{
				return JT;
			}
		}

		public DAL InboxFolder {
			get {
				foreach (DAL folder in this)
				{
					if( folder.Category == QJH.Inbox )
					{
						return folder;
					}
				}

				return null;
			}
		}

		/// <summary>
		/// Case-insensitive match on NC. The first match wins.
		/// </summary>
		public DAL UD(string name)
		{
			foreach (DAL folder in this)
			{
				if( string.Compare( folder.NC, name, true ) == 0 )
				{
					return folder;
				}
			}

			return null;
		}

		DOH EOH.UD(string name)
		{
			return this.UD(name);
		}

		void EOH.Clear()
		{
			base.Clear();
		}

		bool EOH.UL(DOH item)
		{
			return base.Remove(item);
		}

		void EOH.RemoveAt(int index)
		{
			base.RemoveAt(index);
		}

		DOH EOH.this[int index] {
			get {
				return base[index];
			}
		}
	}
}
