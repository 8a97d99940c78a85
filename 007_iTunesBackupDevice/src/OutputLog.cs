using A;

namespace iTunesBackupDevice
{
    /// <summary>
    /// The part's log: each line goes to the program's log (OUK) in the category of its level.
    /// </summary>
    internal static class OutputLog
    {
        internal enum LogConsloeLevel
        {
            Error = NUK.Error,
        }

        internal static void Output(string text, LogConsloeLevel level)
        {
            OUK.I(text, (NUK)level);
        }
    }
}
