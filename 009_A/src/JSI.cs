using System;
using System.Collections.Generic;

namespace A
{
	/// <summary>
	/// The content selector of the connect window: the source (I) and destination (Z) whose
	/// contents are shown, and the categories the user checked, as the bits of YQK, each the data
	/// set of the phones that one task of the copy takes: contacts 1 (ZB), message threads 2 (DUI's
	/// NB), the call log 4 (TB), apps 8 (LB), 16 (BUI's OB), the media library 32 (PB), 64 (EUI's
	/// QB) and the data exchange 128 (SB). A category is checked, and given to the copy (HB), only
	/// while both phones hold its data set (Holds). AB tells that the contents of both phones are
	/// shown (FB loads the source's), BB that a category is checked, CB that the source's are
	/// shown; DB tells of each change. Clearing with EB(true) drops the checks too.
	/// </summary>
	internal sealed class JSI : XQI
	{
		private static readonly int[] Categories = { 1, 2, 4, 8, 16, 32, 64, 128 };

		private readonly Dictionary<LMH, HSI> items = new Dictionary<LMH, HSI>();
		private int selected;
		private bool sourceShown;
		private bool destinationShown;

		public LMH I { get; set; }

		public LMH Z { get; set; }

		public bool AB
		{
			get { return this.sourceShown && this.destinationShown; }
		}

		public bool BB
		{
			get { return this.selected != 0; }
		}

		public bool CB
		{
			get { return this.sourceShown; }
		}

		public event EventHandler DB;

		public void EB(bool flag)
		{
			this.sourceShown = false;
			this.destinationShown = false;
			if (flag)
			{
				this.selected = 0;
			}
			this.OnChanged();
		}

		/// <summary>
		/// Shows the source's contents for the destination item: each data set of the source that
		/// the copy counts is loaded when it is not yet, or anew when flag forces the show (a backup
		/// password given, a phone reconnected).
		/// </summary>
		public void FB(LMH item, bool flag)
		{
			LMH source = this.I;
			if (source != null)
			{
				foreach (object set in new object[] { source.ZB, source.NB?.ET, source.SB, source.TB?.LE, source.LB?.AP, source.PB, source.QB, source.OB })
				{
					QJK list = set as QJK;
					if (list != null && (flag || list.SyncState != RJK.Synced))
					{
						list.KB(null, VVI.I)?.FE();
					}
				}
			}
			this.sourceShown = this.I != null;
			this.destinationShown = item != null;
			this.OnChanged();
		}

		/// <summary>Logs the checked categories under the mode's name.</summary>
		public void GB(JRK item)
		{
			foreach (int category in Categories)
			{
				if ((this.selected & category) != 0)
				{
					GUI.BB(item.ToString(), ((YQK)category).ToString());
				}
			}
		}

		public WQI HB()
		{
			WQI selection = new WQI();
			selection.I = this.IsSelected(1);
			selection.AB = this.IsSelected(2);
			selection.BB = this.IsSelected(4);
			selection.CB = this.IsSelected(8);
			selection.DB = this.IsSelected(16);
			selection.EB = this.IsSelected(32);
			selection.FB = this.IsSelected(64);
			selection.Z = this.IsSelected(128);
			return selection;
		}

		/// <summary>
		/// Checks or unchecks a category; a value that is not a category changes nothing, nor does
		/// a check of one that a phone of the pair does not hold.
		/// </summary>
		public void IB(YQK item, bool flag)
		{
			int category = (int)item;
			if (Array.IndexOf(Categories, category) < 0 || (flag && !this.Holds(this.I, this.Z, category)))
			{
				return;
			}
			if (flag)
			{
				this.selected |= category;
			}
			else
			{
				this.selected &= ~category;
			}
			this.OnChanged();
		}

		/// <summary>The contents kept for a phone, made at the first call; null for no phone.</summary>
		public HSI JB(LMH device)
		{
			if (device == null)
			{
				return null;
			}
			lock (this.items)
			{
				HSI item;
				if (!this.items.TryGetValue(device, out item))
				{
					item = new HSI();
					this.items.Add(device, item);
				}
				return item;
			}
		}

		/// <summary>Checks every category that the source and the destination both hold, or none.</summary>
		public void JB(LMH destination, bool isSelect)
		{
			this.selected = 0;
			if (isSelect && destination != null)
			{
				foreach (int category in Categories)
				{
					if (this.Holds(this.I, destination, category))
					{
						this.selected |= category;
					}
				}
			}
			this.OnChanged();
		}

		/// <summary>Whether both phones hold the data set of a category (the one its task copies).</summary>
		private bool Holds(LMH source, LMH destination, int category)
		{
			return source != null && destination != null && DataSet(source, category) != null && DataSet(destination, category) != null;
		}

		private static object DataSet(LMH device, int category)
		{
			switch (category)
			{
				case 1: return device.ZB;
				case 2: return device.NB;
				case 4: return device.TB;
				case 8: return device.LB;
				case 16: return device.OB;
				case 32: return device.PB;
				case 64: return device.QB;
				default: return device.SB;
			}
		}

		/// <summary>Whether a category is checked and both phones shown now hold it (the pair may have changed since).</summary>
		private bool IsSelected(int category)
		{
			return (this.selected & category) != 0 && this.Holds(this.I, this.Z, category);
		}

		private void OnChanged()
		{
			EventHandler changed = this.DB;
			if (changed != null)
			{
				changed(this, EventArgs.Empty);
			}
		}
	}
}
