using System;

namespace A
{
	/// <summary>A move of a DataItemList's history index (DataItemList.FL), with the new index.</summary>
	public class BWD : EventArgs
	{
		private readonly int index;

		public BWD(int index)
		{
			this.index = index;
		}

		public int HZ
		{
			get { return this.index; }
		}
	}
}
