using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using A;

namespace ZALRELIN.Device
{
	/// <summary>
	/// A list of data items (T) seen as I, with change tracking. ListAdd and ListClear load: what they
	/// leave is the accepted content. Add, Remove, RemoveAt and Clear are changes: a removed item is
	/// marked deleted (one never accepted just leaves) and kept for GetChanges until AcceptChanges.
	/// AcceptChanges accepts every item and drops the deleted ones; RejectChanges rejects every
	/// change and brings back the accepted content. Every change calls RJ (which raises OT), and
	/// every change, load, sort, accept or reject moves the history index HZ and calls FL.
	/// </summary>
	public class DataItemList<T, I> : ICollection<I>, ICollection, TVD, UVD where T : class, XVD, I
	{
		private readonly List<T> items = new List<T>();
		private readonly List<T> accepted = new List<T>();
		private readonly List<T> removed = new List<T>();
		private readonly object syncRoot = new object();
		private int history;

		public event AWD OT;

		public int Count
		{
			get { return this.items.Count; }
		}

		/// <summary>The item at the index; one set in its place is a remove and an insert.</summary>
		[IndexerName("VL")]
		public I this[int index]
		{
			get
			{
				return this.items[index];
			}
			set
			{
				T old = this.items[index];
				T added = (T)value;
				this.items[index] = added;
				this.Drop(old);
				this.RJ(new DWD(ZVD.ListRemove, old));
				this.RJ(new DWD(ZVD.ListInsert, added));
				this.Move();
			}
		}

		/// <summary>The history index: it moves on every change of the list.</summary>
		public int HZ
		{
			get { return this.history; }
		}

		/// <summary>Loads an item: it joins the list as accepted content, its state untouched.</summary>
		public void ListAdd(T item)
		{
			this.items.Add(item);
			this.accepted.Add(item);
			this.RJ(new DWD(ZVD.AB, item));
			this.Move();
		}

		/// <summary>Empties the list before a load; nothing is left to accept or reject.</summary>
		public void ListClear()
		{
			this.items.Clear();
			this.accepted.Clear();
			this.removed.Clear();
			this.Move();
		}

		public void ListSort(IComparer<T> comparer)
		{
			this.items.Sort(comparer);
			this.Move();
		}

		/// <summary>Marks the list loaded anew: moves the history index and gives it.</summary>
		public int GZ()
		{
			return this.Move();
		}

		public void Add(I item)
		{
			T added = (T)item;
			this.items.Add(added);
			this.RJ(new DWD(ZVD.ListInsert, added));
			this.Move();
		}

		public bool Remove(I item)
		{
			int index = this.items.IndexOf(item as T);
			if (index < 0)
			{
				return false;
			}
			this.RemoveAt(index);
			return true;
		}

		public void RemoveAt(int index)
		{
			T item = this.items[index];
			this.items.RemoveAt(index);
			this.Drop(item);
			this.RJ(new DWD(ZVD.ListRemove, item));
			this.Move();
		}

		public void Clear()
		{
			T[] all = this.items.ToArray();
			this.items.Clear();
			foreach (T item in all)
			{
				this.Drop(item);
			}
			this.RJ(new DWD(ZVD.ListClear, null));
			this.Move();
		}

		public bool Contains(I item)
		{
			T entry = item as T;
			return entry != null && this.items.Contains(entry);
		}

		/// <summary>The items added, changed or deleted since the last accept, removed ones last.</summary>
		public T[] GetChanges()
		{
			List<T> changes = new List<T>();
			foreach (T item in this.items)
			{
				if (item.BU != YVD.Unchanged && item.BU != YVD.Detached)
				{
					changes.Add(item);
				}
			}
			changes.AddRange(this.removed);
			return changes.ToArray();
		}

		public void AcceptChanges()
		{
			foreach (T item in this.items.ToArray())
			{
				if (item.BU == YVD.Deleted || item.BU == YVD.Detached)
				{
					this.items.Remove(item);
				}
				item.YQ();
			}
			foreach (T item in this.removed)
			{
				item.YQ();
			}
			this.removed.Clear();
			this.accepted.Clear();
			this.accepted.AddRange(this.items);
			this.Move();
		}

		public void RejectChanges()
		{
			foreach (T item in this.items)
			{
				if (item.BU != YVD.Unchanged)
				{
					item.VT();
				}
			}
			foreach (T item in this.removed)
			{
				item.VT();
			}
			this.removed.Clear();
			this.items.Clear();
			this.items.AddRange(this.accepted);
			this.Move();
		}

		public IEnumerator<I> GetEnumerator()
		{
			foreach (T item in this.items.ToArray())
			{
				yield return item;
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		public void CopyTo(I[] array, int index)
		{
			foreach (T item in this.items)
			{
				array[index++] = item;
			}
		}

		void ICollection.CopyTo(Array array, int index)
		{
			foreach (T item in this.items)
			{
				array.SetValue(item, index++);
			}
		}

		bool ICollection<I>.IsReadOnly
		{
			get { return false; }
		}

		bool ICollection.IsSynchronized
		{
			get { return false; }
		}

		object ICollection.SyncRoot
		{
			get { return this.syncRoot; }
		}

		/// <summary>Called on every change of the list; raises OT.</summary>
		protected virtual void RJ(DWD e)
		{
			AWD handler = this.OT;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>Called on every move of the history index.</summary>
		protected virtual void FL(BWD e)
		{
		}

		private void Drop(T item)
		{
			if (item.BU == YVD.Added)
			{
				item.VT();
			}
			else
			{
				item.WT();
				this.removed.Add(item);
			}
		}

		private int Move()
		{
			this.history++;
			this.FL(new BWD(this.history));
			return this.history;
		}
	}
}
