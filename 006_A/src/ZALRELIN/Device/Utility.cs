namespace ZALRELIN.Device
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Helpers of the device items and file system: times as the text the item records keep, and
    /// device paths, which always use '/'.
    /// </summary>
    internal static class Utility
    {
        /// <summary>
        /// The round-trip text of a time, in the invariant culture, so that StringToTime gives the
        /// same time back.
        /// </summary>
        public static string TimeToString(DateTime time)
        {
            return time.ToString("o", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The time of a text made by TimeToString; a null or empty text is an unknown time,
        /// DateTime.MinValue.
        /// </summary>
        public static DateTime StringToTime(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return DateTime.MinValue;
            }
            return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }

        /// <summary>
        /// Joins two device paths with one '/'. Backslashes become '/'; a null or empty side gives
        /// the other: "Music/" and "/a.mp3" give "Music/a.mp3".
        /// </summary>
        public static string PathCombine(string first, string second)
        {
            first = string.IsNullOrEmpty(first) ? string.Empty : first.Replace('\\', '/');
            second = string.IsNullOrEmpty(second) ? string.Empty : second.Replace('\\', '/');
            if (first.Length == 0)
            {
                return second;
            }
            if (second.Length == 0)
            {
                return first;
            }
            return first.TrimEnd('/') + "/" + second.TrimStart('/');
        }
    }
}
