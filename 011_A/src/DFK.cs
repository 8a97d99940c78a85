using System;
using System.Collections.Generic;
using ZALRELIN.Device;

namespace A
{
    /// <summary>
    /// Album list owned by a CFK. Entries are FFK.
    /// </summary>
    class DFK : ZALRELIN.Device.DataItemList<FFK, DOH>, EOH, System.Collections.ICollection, System.Collections.IEnumerable
	{
		private CFK owner;

		public DFK(CFK owner)
			: base()
		{
			this.owner = owner;
		}

		/// <summary>
		/// Looks the path up first, so calling again with the same folder returns the same album
		/// instead of a duplicate.
		/// </summary>
		public DOH GZ(JMH entry, QJH category)
		{
			DOH doh = UD(entry.Z);
			if (doh == null)
			{
				doh = new FFK(entry, category);
				base.Add(doh);
			}
			return doh;
		}

		/// <summary>
		/// Always adds a new album without checking for duplicates. Callers must look it up first.
		/// </summary>
		public DOH GZ(string title, string path, QJH category)
		{
			DOH doh = new FFK(title, path, category);
			base.Add(doh);
			return doh;
		}

		public FFK GZ() {
            FFK ffk;
            foreach (DOH doh in this)
			{
                ffk = doh as FFK;
				if (ffk.Category == QJH.I)
				{
                    return ffk;
                }
			}
			return null;
		}

		/// <summary>
		/// Creates the shared QJH.I album on first use. The value stored in 'title' is passed as
		/// the path, and MGK.I(4594) becomes the title.
		/// </summary>
		public FFK JT
		{
			get {
                FFK ffk = GZ();
				if (ffk == null) {
					string title = this.owner.OD.Device.YB.XO.CB + MGK.I(4567);
					ffk = new FFK(MGK.I(4594), title, QJH.I);
					Add(ffk);
					ffk.YQ();
				}
				return ffk;
			}
		}

        DOH EOH.JT
        {
            get
            {
                return JT;
            }
        }

        public DOH UD(string path)
		{
            FFK ffk;
            foreach (DOH doh in this)
			{
                ffk = doh as FFK;
                // Paths are compared ignoring case.
                if (string.Compare(ffk.NC, path, true) == 0)
				{
                    return ffk;
				}
			}
			return null;
		}

		public DOH JB(string path, QJH category)
		{
			throw new NotSupportedException();
		}

		void EOH.Clear()
		{
			Clear();
		}

		bool EOH.UL(DOH item)
		{
			return Remove(item);
		}

		void EOH.RemoveAt(int index)
		{
			RemoveAt(index);
		}

        DOH EOH.this[int index]
		{
			get { return this[index]; }
		}
	}
}
