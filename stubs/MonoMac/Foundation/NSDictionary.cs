// Stands in for MonoMac.Foundation.NSDictionary: objects by key (a property list's dict). The
// handle constructor gives another wrapper of the dictionary that has that handle.
using System;
using System.Collections.Generic;
using System.Linq;

namespace MonoMac.Foundation
{
	public class NSDictionary : NSObject
	{
		internal readonly Dictionary<NSObject, NSObject> Entries;

		internal NSDictionary()
		{
			Entries = new Dictionary<NSObject, NSObject>();
		}

		public NSDictionary(IntPtr handle) : base(handle)
		{
			var original = Lookup(handle) as NSDictionary;
			if (original == null)
				throw new ArgumentException("no dictionary has the handle " + handle);
			Entries = original.Entries;
		}

		public static NSDictionary FromObjectsAndKeys(object[] objects, object[] keys)
		{
			if (objects.Length != keys.Length)
				throw new ArgumentException("objects and keys differ in length");
			var dict = new NSDictionary();
			for (int i = 0; i < keys.Length; i++)
				dict.Entries[FromObject(keys[i])] = FromObject(objects[i]);
			return dict;
		}

		/// <summary>As NSObject.FromObject: strings and numbers are boxed.</summary>
		static NSObject FromObject(object obj)
		{
			if (obj is NSObject)
				return (NSObject)obj;
			if (obj is string)
				return new NSString((string)obj);
			if (obj is int)
				return new NSNumber((int)obj);
			if (obj is long)
				return new NSNumber((long)obj);
			if (obj is double)
				return new NSNumber((double)obj);
			if (obj is bool)
				return new NSNumber((bool)obj);
			throw new ArgumentException("cannot box a " + (obj == null ? "null" : obj.GetType().Name));
		}

		public NSObject[] Keys {
			get { return Entries.Keys.ToArray(); }
		}

		public NSObject ObjectForKey(NSObject key)
		{
			NSObject value;
			return key != null && Entries.TryGetValue(key, out value) ? value : null;
		}

		/// <summary>As Cocoa describes a dictionary, on one line.</summary>
		public override string ToString()
		{
			return "{" + string.Join("; ", Entries.Select(e => e.Key + " = " + e.Value)) + "}";
		}
	}
}
