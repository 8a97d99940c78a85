using System;

namespace A
{
    /// <summary>
    /// Starts null, so callers must check the slot before invoking the callback.
    /// </summary>
    internal sealed class SharedCallback
    {
        internal static AsyncCallback Value;
    }
}
