using System;

namespace A
{
    /// <summary>
    /// Time zone helper.
    /// </summary>
    public class AVI : QUI
    {
        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public AVI()
        { }

        /// <summary>
        /// Converts the time of zone.
        /// </summary>
        /// <param name="sourceTime">The time.</param>
        /// <param name="destZone">The dest zone.</param>
        /// <param name="destTime">The dest time.</param>
        /// <returns></returns>
        public bool UTC_CurrentTime2Dest(DateTime sourceTime, string destZone, out DateTime destTime)
        {
            bool status = false;
            // An out parameter must be assigned on every path; on failure callers get the current
            // UTC time with false.
            destTime = System.DateTime.UtcNow;

            try
            {
                MonoMac.Foundation.NSTimeZone destTimeZone = MonoMac.Foundation.NSTimeZone.FromName(destZone);
                // Adds the zone's present offset, e.g. 28800 seconds = 8 hours, whatever the date
                // of sourceTime; the Kind is left as it was.
                destTime = sourceTime.AddSeconds(destTimeZone.GetSecondsFromGMT);
                status = true;
            }
            catch
            {
                // Any exception, including one from an unrecognised zone name, is reported only
                // through the false result.
                status = false;
            }

            return status;
        }

        /// <summary>
        /// QUI's conversion, which RUI calls, is UTC_CurrentTime2Dest.
        /// </summary>
        bool QUI.I(DateTime sourceTime, string destZone, out DateTime destTime)
        {
            return UTC_CurrentTime2Dest(sourceTime, destZone, out destTime);
        }
    }
}
