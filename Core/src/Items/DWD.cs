using System;

namespace A
{
	/// <summary>
	/// A change to a DataItemList: its kind I and the item (none for ListClear). 001_A also reads the
	/// item as I ((QBG) e.I); those sites read Item.
	/// </summary>
	public class DWD : EventArgs
	{
		private readonly ZVD kind;
		private readonly object item;

		public DWD(ZVD kind, object item)
		{
			this.kind = kind;
			this.item = item;
		}

		public ZVD I
		{
			get { return this.kind; }
		}

		public object Item
		{
			get { return this.item; }
		}
	}
}
