using System;

using System.Collections;

using System.Collections.Generic;

using ZALRELIN.Device;

namespace A
{
	/// <summary>
	/// Contains the entries of a playlist.
	/// </summary>
	internal class XZK : DataItemList<ZZK, NNH>, PNH, ICollection, IEnumerable
	{
		private WZK _playlist;

		#region ctor

		public XZK( WZK owner )
		{
			_playlist = owner;
		}
		#endregion

		#region PNH Members

		/// <summary>
		/// The name becomes the new entry's key. The playlist is marked dirty so the next refresh
		/// writes it.
		/// </summary>
		NNH PNH.JB(object name)
		{
			var tc = new ZZK(Convert.ToString(name));

			Add(tc);

			if (!_playlist.Dirty)
            {
				_playlist.IZ();
			}

            return tc;
		}

		/// <summary>
		/// Compares against the entry's WC stamp, not its key. int.Equals(object) is false unless
		/// name is a boxed int with the same value.
		/// </summary>
		public NNH TJ(object name)
		{
			foreach (ZZK item in this)
			{
				if (item.WC.Equals(name))
				{
					return item;
				}
			}

			return null;
		}

		/// <summary>
		/// Scans from the end and removes at most one entry, the last match.
		/// </summary>
		public bool UJ(object name)
		{
			bool found = false;

			for (int i=Count-1;i>=0;i--)
			{
				NNH entry = base[i];

				if( ((object) ((DNH) entry).WC).Equals( name ) )
				{
					RemoveAt( i );

					found = true;

					break;
				}
			}

			return found;
		}

		bool PNH.TL(NNH item)
		{
			return base.Contains(item);
		}

		void PNH.Clear()
		{
			base.Clear();
		}

		bool PNH.UL(NNH item)
		{
			return base.Remove(item);
		}

		void PNH.RemoveAt(int index)
		{
			base.RemoveAt(index);
		}

		NNH PNH.this[int index] {
			get {
				return base[index];
			}
		}

		#endregion
	}
}
