// Stands in for MonoMac.Foundation.NSTimeZone: a time zone of this machine's zone database.
using System;

namespace MonoMac.Foundation
{
	public class NSTimeZone : NSObject
	{
		readonly TimeZoneInfo zone;

		NSTimeZone(TimeZoneInfo zone)
		{
			this.zone = zone;
		}

		/// <summary>Null for a name that names no zone, as timeZoneWithName:.</summary>
		public static NSTimeZone FromName(string tzName)
		{
			try {
				return new NSTimeZone(TimeZoneInfo.FindSystemTimeZoneById(tzName));
			} catch (TimeZoneNotFoundException) {
				return null;
			} catch (InvalidTimeZoneException) {
				return null;
			}
		}

		/// <summary>The zone's offset from GMT now, in seconds.</summary>
		public int GetSecondsFromGMT {
			get { return (int)zone.GetUtcOffset(DateTime.UtcNow).TotalSeconds; }
		}
	}
}
