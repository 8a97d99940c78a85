using System;
using System.Collections.Generic;

namespace A
{
	/// <summary>
	/// The content selector of the connect window: the source (I) and destination (Z) whose
	/// contents are shown, and the categories the user checked, as the bits of YQK: contacts 1,
	/// music 2, photos 4, apps 8, then 16, 32 and 64, and messages 128. AB tells that the contents
	/// of both phones are shown (FB loads the source's), BB that a category is checked, CB that the
	/// source's are shown; DB tells of each change. Clearing with EB(true) drops the checks too.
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

		/// <summary>Checks or unchecks a category; a value that is not a category changes nothing.</summary>
		public void IB(YQK item, bool flag)
		{
			int category = (int)item;
			if (Array.IndexOf(Categories, category) < 0)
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

		/// <summary>Checks every category when there is a destination to take them, or none.</summary>
		public void JB(LMH destination, bool isSelect)
		{
			this.selected = 0;
			if (isSelect && destination != null)
			{
				foreach (int category in Categories)
				{
					this.selected |= category;
				}
			}
			this.OnChanged();
		}

		private bool IsSelected(int category)
		{
			return (this.selected & category) != 0;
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
