using System;

namespace A
{
	/// <summary>
	/// Times as the PC-connectivity API gives them (DeviceTime, the phone's local time): nb reads
	/// one, an empty one (year 0) being no time; Of makes one.
	/// </summary>
	internal static class NCK
	{
		internal static DateTime nb(DeviceTime time)
		{
			if (time.Year == 0)
			{
				return DateTime.MinValue;
			}
			return new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second, time.Milliseconds);
		}

		internal static DeviceTime Of(DateTime time)
		{
			DeviceTime result = default(DeviceTime);
			result.Size = 20;
			result.Year = (ushort)time.Year;
			result.Month = (byte)time.Month;
			result.Day = (byte)time.Day;
			result.Hour = (byte)time.Hour;
			result.Minute = (byte)time.Minute;
			result.Second = (byte)time.Second;
			result.Milliseconds = time.Millisecond;
			return result;
		}
	}
}
