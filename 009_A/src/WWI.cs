/*
 * Holds one static EventHandler; null there means no handler is attached.
 */
namespace A
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Security;
    
    
    internal sealed class WWI
    {
        internal static EventHandler I;
    }
}
