using System.Collections.Generic;

using System.Collections;

using System.Runtime.CompilerServices;

using ZALRELIN.Device;

namespace A
{
	/// <summary>
	/// A list of TZK entries with lookup by index only. Lookup by name (UD) throws.
	/// </summary>
	internal class SZK : YNH, ICollection, IEnumerable
	{
		private List<TZK> _list;

		#region ctor

		public SZK()
		{
			_list = new List<TZK>();
		}
		#endregion

		#region Instance methods

		/// <summary>
		/// Returns the new item's index, which is the count before the add.
		/// </summary>
		public int JB(TZK item)
		{
			var index = _list.Count;

			_list.Add(item); // must increase count

			return index;
		}
		#endregion

		#region YNH Members

		public void Clear()
		{
			_list.Clear();
		}

		/// <summary>
		/// Casting throws for any entry that is not a TZK. An entry that is not in the list is
		/// ignored silently.
		/// </summary>
		public void UL(ZNH entry)
		{
		    var flag = _list.Remove((TZK) entry);
		}

		public void RemoveAt(int index)
		{
			_list.RemoveAt(index);
		}

		[IndexerName("VL")]
		public ZNH this[int index] {
			get {
				return _list[index];
			}
		}

		public void CopyTo(System.Array array, int index)
		{
			((ICollection)_list).CopyTo(array, index);
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return _list.GetEnumerator();
		}

		public bool TL(ZNH entry)
		{
			return _list.Contains((TZK) entry);
		}

		public int Count {
			get {
				return _list.Count;
			}
		}

		/// <summary>
		/// Returns true if access to the collection is synchronized (thread-safe).
		/// </summary>
		public bool IsSynchronized {
			get {
				return ((ICollection) _list).IsSynchronized;
			}
		}

		/// <summary>
		/// Returns a reference to the object that may be used to synchronize
		/// access to the collection.
		/// </summary>
		public object SyncRoot {
			get {
				return ((ICollection) _list).SyncRoot;
			}
		}

		public ZNH UD(string itemName)
		{
			throw new System.NotSupportedException();
		}

		#endregion
	}
}
