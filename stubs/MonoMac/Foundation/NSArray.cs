// Stands in for MonoMac.Foundation.NSArray: an ordered list of objects. ValueAt gives an element's
// handle, as the real one gives its Objective-C id.
using System;
using System.Collections.Generic;

namespace MonoMac.Foundation
{
	public class NSArray : NSObject
	{
		internal readonly List<NSObject> Items = new List<NSObject>();

		public NSArray()
		{
		}

		public uint Count {
			get { return (uint)Items.Count; }
		}

		public IntPtr ValueAt(uint idx)
		{
			return Items[(int)idx].Handle;
		}

		/// <summary>As Cocoa describes an array, on one line.</summary>
		/// <summary>The elements of an array, as objects of the type asked for (those of another type are null).</summary>
		public static T[] FromArray<T>(NSArray weakArray) where T : NSObject
		{
			return weakArray == null ? null : weakArray.Items.ConvertAll(item => item as T).ToArray();
		}

		public override string ToString()
		{
			return "(" + string.Join(", ", Items) + ")";
		}
	}
}
