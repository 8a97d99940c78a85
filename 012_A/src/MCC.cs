using System;
using System.Collections;

using ZALRELIN.Device;
using ZALRELIN.Device.Media;
using ZALRELIN.Device.MediaManager;

namespace A
{
	/// <summary>
	/// Collection of OCC items that also serves as TNH; each TNH call forwards to the base list.
	/// </summary>
	internal class MCC : DataItemList<OCC, RNH>, TNH, ICollection, IEnumerable
	{
		private LCC owner;

		#region 构造函数
		public MCC(LCC owner)
		{
			this.owner = owner;
		}
		#endregion

		public RNH JB(string name)
		{
			throw new NotImplementedException();
		}

		public RNH JB(string name, MediaCategoryType category)
		{
			throw new NotImplementedException();
		}

		void TNH.Clear()
		{
			this.Clear();
		}

		bool TNH.UL(RNH item)
		{
			return this.Remove(item);
		}

		void TNH.RemoveAt(int index)
		{
			this.RemoveAt(index);
		}

		/// <summary>
		/// Range checks for index come from the base list's indexer.
		/// </summary>
		RNH TNH.this[int index]
		{
			get { return this[index]; }
		}
	}
}
