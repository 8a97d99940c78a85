namespace A
{
    /// <summary>
    /// Progress of an action's steps (readable ActionProgress.ReportAndCheckCanceled): I reports the
    /// percent and tells whether a stop was asked.
    /// </summary>
    internal sealed class QWF
    {
        internal static bool I(PureMP.ProgressContext progress, int percent)
        {
            progress.ReportProgress(percent);
            return progress.IsCancelled;
        }

        /// <summary>As I, for an action itself: a stop asked makes the status stopped.</summary>
        internal static bool I(TWF action, ref AKK status, ref int progress, int percent)
        {
            progress = percent;
            action.LC(percent);
            if (action.QB)
            {
                status = AKK.Stopped;
                return true;
            }
            return false;
        }
    }
}
