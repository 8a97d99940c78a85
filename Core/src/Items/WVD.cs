using System;

namespace A
{
	/// <summary>The record of a data item (VVD.AQ); a copy keeps the record as it was last accepted.</summary>
	public class WVD : ICloneable
	{
		public virtual object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
