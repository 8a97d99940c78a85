using System.Collections.Generic;

namespace A
{
    /// <summary>
    /// List and Dictionary are not thread-safe, so guard concurrent writes outside this slot.
    /// </summary>
    internal sealed class SharedRecordList
    {
        internal static List<Dictionary<string, object>> Value;
    }
}
