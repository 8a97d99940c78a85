// Stands in for MonoMac.Foundation.NSMutableArray: an NSArray that grows.
using System;

namespace MonoMac.Foundation
{
	public class NSMutableArray : NSArray
	{
		public NSMutableArray()
		{
		}

		public void Add(NSObject obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			Items.Add(obj);
		}
	}
}
