using System;
using System.Data;

namespace iTunesBackupDevice
{
    /// <summary>
    /// Reads the values of a row the address book's queries return. A null value reads as an empty
    /// text or 0. Dates are stored as seconds since the phone's reference date, 1 January 2001 UTC.
    /// </summary>
    internal static class DataRowHelper
    {
        private static readonly DateTime ReferenceDate = new DateTime(2001, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        internal static string GetString(DataRow row, string column)
        {
            object value = row[column];
            return value is DBNull ? string.Empty : Convert.ToString(value);
        }

        internal static int GetInt32(DataRow row, string column)
        {
            object value = row[column];
            return value is DBNull ? 0 : Convert.ToInt32(value);
        }

        internal static DateTime ToDateTime(double seconds)
        {
            return ReferenceDate.AddSeconds(seconds);
        }
    }
}
