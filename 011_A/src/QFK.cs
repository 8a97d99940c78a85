using System;
using System.Collections.Generic;

using ZALRELIN.Device;

namespace A {
	/// <summary>
	/// Conversations built from the device's messages and grouped by phone number.
	/// </summary>
	class QFK : ZALRELIN.Device.DataItemList<WFK, OOH>, NOH, System.Collections.ICollection, System.Collections.IEnumerable, WJK, UJK, QJK, TJK
	{
		private XFK owner = null;
		private RJK syncState;
        internal QFK(XFK owner)
			: base()
		{
			this.owner = owner;
		}

		public OOH JB(int index, string[] numbers, DateTime date)
		{
			WFK wfk = new WFK(this.owner, index, numbers, date);
			Add(wfk);
			return wfk;
		}

		public WFK JB(int index, string number)
		{
			WFK wfk = new WFK(this.owner, index, number);
			Add(wfk);
			return wfk;
		}

		public MMK KB(BKK callback, object state)
		{
			this.syncState = RJK.Synchronizing;
			RLK rlk = new RLK(new DLK(this.GZ), null, callback, state);
			bool b = rlk.FB();
			return rlk;
		}

		private bool GZ(RLK task, object state)
		{
			// Cleared first, so every sync rebuilds the list.
			this.ListClear();
			EEK eek = new EEK(this.owner, SOH.I);
			try {
				((CEK)eek).AB = new ZDK(task.LC);
				// Reading reports progress up to 50 through ZDK, and grouping below fills 50 to
				// 100.
				System.Collections.Generic.List<UFK> list = eek.AB(0, 50);
				((TLK)task).LC(50);
				int num = 1;
				int count = list.Count;
				Dictionary<string, WFK> dictionary = new Dictionary<string, WFK>();
				int num2 = 0;
				foreach (var v in list) {
					UFK ufk = v as UFK;
					WFK wfk;
					// Messages without a number all go into conversation 0, which is created once.
					if (ufk.SN == null || ufk.SN.Length == 0) {
						wfk = this.UD(0);
						if (wfk == null) {
							wfk = this.JB(0, string.Empty);
							wfk.YQ();
						}
					}
					else if (!dictionary.TryGetValue(ufk.SN, out wfk)) {
						wfk = new WFK(this.owner, num, ufk.SN);
						this.ListAdd(wfk);
						wfk.YQ();
						dictionary.Add(ufk.SN, wfk);
					}
					wfk.IT.GZ(ufk);
					// Example with count 200: num 1 gives 50 (integer division), num 4 gives 51,
					// num 200 gives 100. A value is reported only when it changes. An empty list
					// never enters the loop.
					int num3 = 50 + num * 50 / count;
					if (num3 != num2) {
						((TLK)task).LC(num3);
						num2 = num3;
					}
					num++;
				}
				foreach (var v in this) {
					WFK wfk2 = v as WFK;
					// Messages are sorted oldest first, so the last element is taken as the latest
					// message. Unread counts messages whose BO is false.
					wfk2.IT.GZ();
					wfk2.AQ.Z = wfk2.IT.Count;
					wfk2.RT();
					int num4 = 0;
					foreach (var v2 in wfk2.IT) {
						UFK ufk2 = v2 as UFK;
						if (!ufk2.BO) {
							num4++;
						}
					}
					wfk2.AQ.AB = num4;
					if (wfk2.IT.Count > 0) {
						UFK ufk3 = wfk2.IT[wfk2.IT.Count - 1] as UFK;
						wfk2.WN = ufk3.WN;
						wfk2.FO = ufk3.UN;
					}
					wfk2.IT.SyncState = RJK.Synchronized;
					wfk2.TT();
					wfk2.YQ();
				}
				// Conversations are sorted newest first by WN.
				this.GZ();
				this.syncState = RJK.Synchronized;
			}
			catch {
				// Any exception marks the sync as Failed. eek is still disposed in finally.
				this.syncState = RJK.Failed;
			}
			finally {
				eek.Dispose();
			}
			return this.syncState == RJK.Synchronized;
		}

		private void GZ()
		{
			this.ListSort(new PFK());
		}

		public MMK LB(BKK callback, object state)
		{
			throw new System.NotSupportedException();
		}

		public MMK LB(BKK callback, DKK filter, object state)
		{
			throw new System.NotSupportedException();
		}

		OOH NOH.UD(int index)
		{
			return UD(index);
		}

		OOH NOH.JB(int index)
		{
			return JB(index, string.Empty);
		}

		public WFK UD(int index)
		{
            WFK wfk;
            foreach (OOH ooh in this)
			{
				wfk = ooh as WFK;
				if (wfk.WC == index)
				{
					return wfk;
				}
			}
			return null;
		}

		OOH NOH.UD(string[] numbers)
		{
			return UD(numbers);
		}

		public WFK UD(string[] numbers)
		{
            WFK wfk;
            foreach (OOH ooh in this)
			{
				wfk = ooh as WFK;
				if (SUK.I(wfk.HO, numbers))
				{
					return wfk;
				}
			}
			return null;
		}

		public VJK OB
		{
			get { return VJK.NA; }
		}

		public RJK SyncState
		{
			get { return this.syncState; }
		}

		public SJK PB
		{
			get { return SJK.Z; }
        }

		void NOH.Clear()
		{
			Clear();
		}

		bool NOH.UL(OOH item)
		{
			return Remove(item);
		}

		void NOH.RemoveAt(int index)
		{
			RemoveAt(index);
		}

		OOH NOH.this[int index]
		{
			get { return this[index]; }
		}

		int QJK.SyncVersion
		{
			get { return HZ; }
		}

		#region “时间倒序比较器”类型
		public class PFK : System.Collections.Generic.IComparer<WFK>
		{
			public int Compare(WFK a, WFK b)
			{
				return b.WN.CompareTo(a.WN);
            }
        }
		#endregion
    }
}
