// Stands in for MonoMac.Foundation.NSString: an immutable string; == compares the text, as
// isEqualToString: does.
using System;

namespace MonoMac.Foundation
{
	public class NSString : NSObject
	{
		readonly string value;

		public NSString(string str)
		{
			if (str == null)
				throw new ArgumentNullException("str");
			value = str;
		}

		public static explicit operator string(NSString str)
		{
			return str == null ? null : str.value;
		}

		public static explicit operator NSString(string str)
		{
			return str == null ? null : new NSString(str);
		}

		public static bool operator ==(NSString a, NSString b)
		{
			if ((object)a == null || (object)b == null)
				return (object)a == (object)b;
			return a.value == b.value;
		}

		public static bool operator !=(NSString a, NSString b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			var other = obj as NSString;
			return (object)other != null && other.value == value;
		}

		public override int GetHashCode()
		{
			return value.GetHashCode();
		}

		public override string ToString()
		{
			return value;
		}
	}
}
