using System;
using A;

namespace ZALRELIN.Device
{
	/// <summary>
	/// The data item VVD under the readable names of 006_A's items (001_A's WinMobile adapter names
	/// it too): BaseData is its record AQ, State its state BU, AcceptChanges its YQ.
	/// </summary>
	public abstract class DataItemBase<T> : VVD<T> where T : class, ICloneable, new()
	{
		protected DataItemBase()
		{
		}

		public T BaseData
		{
			get { return this.AQ; }
		}

		public YVD State
		{
			get { return this.BU; }
		}

		public void AcceptChanges()
		{
			this.YQ();
		}
	}
}
