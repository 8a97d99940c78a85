using System;
using System.Collections.Generic;
using ZALRELIN.Device;

namespace A {
	/// <summary>
	/// Pictures of one album, owned by that FFK.
	/// </summary>
	class GFK : ZALRELIN.Device.DataItemList<IFK, BOH>, FOH, System.Collections.ICollection, System.Collections.IEnumerable {

		private FFK folder;
		/// <summary>
		/// Starts at 0 and only grows, and Clear does not reset it. The first picture gets 1, and
		/// ids stay unique within the album after removals.
		/// </summary>
		private int lastIndex;

		public GFK(FFK folder)
			: base()
		{
			this.folder = folder;
		}

		public BOH UD(object id)
		{
            BOH boh;
            foreach (BOH boh2 in this)
			{
				boh = boh2;
				// object.Equals on boxed values, so the id must be an int: a long 1 does not match
				// an int 1.
				if (object.Equals(((DNH)boh).WC, id))
				{
					return boh;
				}
			}
			return null;
		}

		public BOH GZ(JMH entry, UEK device)
		{
			IFK ifk = new IFK(this.folder, device, entry);
			ifk.WC = ++lastIndex;
			Add(ifk);
			return ifk;
		}

		public BOH JB(string path)
		{
			throw new NotSupportedException();
		}

		public BOH JB(string path, ZALRELIN.Device.MediaType type, DateTime created, DateTime modified)
		{
			throw new NotSupportedException();
		}

		void FOH.Clear()
		{
			Clear();
		}

		bool FOH.UL(BOH item)
		{
			return Remove(item);
		}

		void FOH.RemoveAt(int index)
		{
			RemoveAt(index);
		}

		BOH FOH.this[int index]
		{
			get { return this[index]; }
		}
	}
}
