using System;
using ZALRELIN.Device;

namespace A
{
	/// <summary>
	/// The other half of a folder's items: an item is made only from a file the scan found (GZ), as
	/// GFK's pictures, so making one by name is not supported.
	/// </summary>
	internal partial class SymbianAlbumItemList
	{
		public RNH JB(string name, MediaCategoryType category)
		{
			throw new NotSupportedException();
		}
	}
}
