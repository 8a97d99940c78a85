using System.Collections.Generic;

namespace A
{
    /// <summary>
    /// A Dictionary is not thread-safe; concurrent writers through this slot need external locking.
    /// </summary>
    internal sealed class SharedRecord
    {
        internal static Dictionary<string, object> Value;
    }
}
