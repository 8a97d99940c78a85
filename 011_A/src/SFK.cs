using System.Collections.Generic;

using System;
using ZALRELIN.Device;

namespace A {
	/// <summary>
	/// Messages of one conversation, owned by that WFK.
	/// </summary>
	class SFK : ZALRELIN.Device.DataItemList<UFK, ROH>, MOH, System.Collections.ICollection, System.Collections.IEnumerable, WJK, UJK, QJK, TJK {
		private WFK owner = null;
		private RJK syncState;

		internal SFK(WFK owner)
			: base()
		{
			this.owner = owner;
		}

        ROH MOH.JB(SOH kind, string number, string text)
		{
			return JB(kind, number, text);
		}

		public UFK JB(SOH kind, string number, string text)
		{
			// New messages get the current time and WOH.I. GZ overwrites both when copying from a
			// device message.
			UFK ufk = new UFK(this.owner);
			ufk.VN = kind;
			ufk.SN = number;
			ufk.UN = text;
			ufk.WN = DateTime.Now;
            ufk.XN = WOH.I;
			Add(ufk);
			return ufk;
		}

		/// <summary>
		/// Copies a device message into this conversation and tags it with the owner's WC.
		/// </summary>
		internal UFK GZ(UFK source)
		{
			UFK ufk = JB(source.VN, source.SN, source.UN);
			ufk.BO = source.BO;
			ufk.XN = UFK.GZ(source.CS);
			ufk.WN = source.WN;
			ufk.AQ.la = this.owner.WC;
			ufk.YQ();
			return ufk;
		}

		internal void GZ()
		{
			this.ListSort(new RFK());
		}

        ROH MOH.UD(int index)
		{
			return UD(index);
		}

		public ROH UD(int index)
		{
            UFK ufk;
            foreach (ROH roh in this)
			{
                ufk = roh as UFK;
				if (ufk.WC == index)
				{
					return ufk;
				}
			}
			return null;
		}

		public MMK KB(BKK callback, object state)
		{
			this.syncState = RJK.Synchronizing;
			RLK rlk = new RLK(new DLK(this.GZ), null, callback, state);
			bool b = rlk.FB();
			return rlk;
		}

		private bool GZ(RLK task, object state) {
			// HZ runs when owner.GZ is true, IZ otherwise.
			if (this.owner.GZ) {
				return this.HZ(task, state);
			}
			return this.IZ(task, state);
		}

		internal bool HZ(RLK task, object state) {
			this.ListClear();
			{
				EEK eek = new EEK(this.owner.Owner, SOH.I);
				try {
					((CEK)eek).AB = new ZDK(task.LC);
					// Two reads run before the one whose list is used: SOH.I first, then a switch
					// to SOH.Z. Only the list from the last read is added. Progress reaches 50
					// before the loop.
					eek.AB(0, 25);
					eek.AB(SOH.Z);
					System.Collections.Generic.List<UFK> list = eek.AB(25, 50);
					((TLK)task).LC(50);
					int num = 1;
					int count = list.Count;
					int num2 = 0;
					foreach (var v in list) {
						UFK ufk = v as UFK;
						// Every message is added without matching by number, and the owner's
						// counts are not updated on this path.
						this.GZ(ufk);
						// Same progress formula as QFK: 50 plus this message's share of the
						// remaining 50.
						int num3 = 50 + num * 50 / count;
						if (num3 != num2) {
							((TLK)task).LC(num3);
							num2 = num3;
						}
						num++;
					}
					this.syncState = RJK.Synchronized;
				}
				catch {
					this.syncState = RJK.Failed;
				}
				finally {
					eek.Dispose();
				}
				return this.syncState == RJK.Synchronized;
			}
		}

		internal bool IZ(RLK task, object state)
		{
			this.ListClear();
			{
				EEK eek = new EEK(this.owner.Owner, SOH.I);
				try {
					((CEK)eek).AB = new ZDK(task.LC);
					eek.AB(0, 25);
					eek.AB(SOH.Z);
					System.Collections.Generic.List<UFK> list = eek.AB(25, 50);
					((TLK)task).LC(50);
					int num = 1;
					int count = list.Count;
					int num2 = 0;
					foreach (var v in list) {
						UFK ufk = v as UFK;
						if (string.IsNullOrEmpty(ufk.SN)) {// 如果照片序列为空，并且操作的序列也是默认照片，则添加照片。
							// Only conversation 0 takes messages without a number. Other messages
							// match by number, ignoring case under the current culture.
							if (this.owner.WC == 0) {
								this.GZ(ufk);
							}
						}
						else if (string.Equals(ufk.SN, this.owner.SN, StringComparison.CurrentCultureIgnoreCase)) {
							this.GZ(ufk);
						}
						int num3 = 50 + num * 50 / count;
						if (num3 != num2) {
							((TLK)task).LC(num3);
							num2 = num3;
						}
						num++;
					}
					this.owner.RT();
					// Count is the number of messages kept by the filter above.
					this.owner.AQ.Z = base.Count;
					foreach (var v in this) {
						UFK ufk2 = v as UFK;
						if (!ufk2.BO) {
							this.owner.AQ.AB++;
						}
					}
					this.owner.TT();
					this.owner.YQ();
					this.syncState = RJK.Synchronized;
				}
				catch {
					this.syncState = RJK.Failed;
				}
				finally {
					eek.Dispose();
				}
				return this.syncState == RJK.Synchronized;
			}
		}

		/// <summary>
		/// Returns null instead of starting a task.
		/// </summary>
		public MMK LB(BKK callback, object state)
		{
			return null;
		}

		public MMK LB(BKK callback, DKK filter, object state)
		{
			return null;
		}

		public VJK OB
		{
			get { return VJK.NA; }
        }

        public RJK SyncState {
			get { return this.syncState; }
			// The internal setter lets QFK mark each conversation Synchronized after grouping.
			internal set { this.syncState = value; }
		}

		public SJK PB
		{
			get { return SJK.Z; }
		}

		void MOH.Clear()
		{
			Clear();
		}

		bool MOH.UL(ROH item)
		{
			return Remove(item);
		}

		void MOH.RemoveAt(int index)
		{
			RemoveAt(index);
		}

		ROH MOH.this[int index]
		{
			get { return this[index]; }
		}

		int QJK.SyncVersion
		{
			get { return base.HZ; }
		}

		#region “时间顺序比较器”类型
        /// <summary>
        /// Oldest first. QFK relies on this order to take the last message as the latest.
        /// </summary>
        public class RFK : System.Collections.Generic.IComparer<UFK>
		{
			public int Compare(UFK a, UFK b)
			{
				return a.WN.CompareTo(b.WN);
			}
        }
		#endregion
    }
}
