// Stands in for MonoMac.Foundation.NSNumber: a boxed int, long, double or bool (a property list's
// integer, real, true or false).
using System;
using System.Globalization;

namespace MonoMac.Foundation
{
	public class NSNumber : NSObject
	{
		internal readonly object Value;

		public NSNumber(int value)
		{
			Value = value;
		}

		internal NSNumber(long value)
		{
			Value = value;
		}

		internal NSNumber(double value)
		{
			Value = value;
		}

		internal NSNumber(bool value)
		{
			Value = value;
		}

		public int IntValue {
			get { return Convert.ToInt32(Value, CultureInfo.InvariantCulture); }
		}

		public override bool Equals(object obj)
		{
			var other = obj as NSNumber;
			return other != null && Value.Equals(other.Value);
		}

		public override int GetHashCode()
		{
			return Value.GetHashCode();
		}

		/// <summary>As Cocoa describes a number: a bool as 1 or 0.</summary>
		public override string ToString()
		{
			if (Value is bool)
				return (bool)Value ? "1" : "0";
			return Convert.ToString(Value, CultureInfo.InvariantCulture);
		}
	}
}
